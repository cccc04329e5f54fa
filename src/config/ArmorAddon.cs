/*
 * Builds a read-only armor add-on record from one JSON object: a string read under "buff" and a
 * float read under "effectValue", both through ConvertUtils. Every constructor calls _init.
 * _initI18n has an empty body, so passing i18n data changes nothing.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class ArmorAddon : BaseConfig
    {
        /// <summary>
        /// Passes null to both initializers, so the properties get whatever ConvertUtils returns
        /// for a null source.
        /// </summary>
        public ArmorAddon()
        {
            _init(null);
            _initI18n(null);
        }

        public ArmorAddon(JsonData jsonData)
        {
            _init(jsonData);
        }

        public ArmorAddon(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // attack add
        public string Buff { get; private set; }
        // effect value
        public float EffectValue { get; private set; }

        /// <summary>
        /// Both reads use the NotNull helpers, and EffectValue is a plain float rather than float?.
        /// </summary>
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
