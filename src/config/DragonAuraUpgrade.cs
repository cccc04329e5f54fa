/*
 * Holds one dragon aura upgrade row read from JSON: an obsidian integer, a float effect value and
 * an integer power score. All three use NotNull readers, so each property is a plain value type
 * that cannot hold null, and each is set once inside _init.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class DragonAuraUpgrade : BaseConfig
    {
        public DragonAuraUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public DragonAuraUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public DragonAuraUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 黑曜石
        public int Obsidian { get; private set; }
        // effect value
        public float EffectValue { get; private set; }
        // 军衔积分
        public int Power { get; private set; }

        /// <summary>
        /// EffectValue is the only float here; the "obsidian" and "power" keys are read as
        /// integers.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            Obsidian = ConvertUtils.GetDictIntNotNull("obsidian", jsonData);
            EffectValue = ConvertUtils.GetDictFloatNotNull("effectValue", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
