/*
 * Loads one dragon upgrade row from JSON into five read-only values: dragon soul and crystal
 * amounts, a float talent effect value, an integer talent cast interval and a power score. Every
 * field uses a NotNull reader, so none is nullable, and _init is the only code that sets them.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class DragonUpgrade : BaseConfig
    {
        public DragonUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public DragonUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public DragonUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 龙魂
        public int DragonSoul { get; private set; }
        // crystal
        public int Crystal { get; private set; }
        // effect value
        public float TalentEffectValue { get; private set; }
        // 增益时间
        public int TalentCastInterval { get; private set; }
        // 军衔积分
        public int Power { get; private set; }

        /// <summary>
        /// TalentEffectValue reads "talentEffectValue", not the bare "effectValue" key used by the
        /// armor and aura records, so the JSON field must carry the talent prefix.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            DragonSoul = ConvertUtils.GetDictIntNotNull("dragonSoul", jsonData);
            Crystal = ConvertUtils.GetDictIntNotNull("crystal", jsonData);
            TalentEffectValue = ConvertUtils.GetDictFloatNotNull("talentEffectValue", jsonData);
            // The interval is read as a whole number, and this code attaches no unit to it.
            TalentCastInterval = ConvertUtils.GetDictIntNotNull("talentCastInterval", jsonData);
            // "power" is read as an int here, in the same way as in the other upgrade records.
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
