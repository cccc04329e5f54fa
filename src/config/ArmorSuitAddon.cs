/*
 * Maps one JSON object to a read-only suit add-on record with a "buff" string and an "effectValue"
 * float. It uses the same keys and read order as ArmorAddon, and _init is the only place either
 * property is set.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class ArmorSuitAddon : BaseConfig
    {
        public ArmorSuitAddon()
        {
            _init(null);
            _initI18n(null);
        }

        public ArmorSuitAddon(JsonData jsonData)
        {
            _init(jsonData);
        }

        /// <summary>
        /// _init runs before _initI18n, so Buff and EffectValue are already set if _initI18n ever
        /// reads them.
        /// </summary>
        public ArmorSuitAddon(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // attack add
        public string Buff { get; private set; }
        // effect value
        public float EffectValue { get; private set; }

        private void _init(JsonData jsonData)
        {
            Buff = ConvertUtils.GetDictStringNotNull("buff", jsonData);
            EffectValue = ConvertUtils.GetDictFloatNotNull("effectValue", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
