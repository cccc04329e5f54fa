/*
 * Holds one hero level-up row: an integer hero soul amount, three float attribute values and an
 * integer power score, all read from JSON through NotNull helpers. Develop, Assist and Military
 * are floats, so fractional values are kept rather than truncated to whole numbers as in the
 * star-up records.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class HeroUpgrade : BaseConfig
    {
        public HeroUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public HeroUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public HeroUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 英雄魂玉
        public int HeroSoul { get; private set; }
        // 发育
        public float Develop { get; private set; }
        // 助攻
        public float Assist { get; private set; }
        // 军事
        public float Military { get; private set; }
        // 提升战力积分
        public int Power { get; private set; }

        /// <summary>
        /// No leadership value is read here, unlike HeroUpStar and HeroUpSubStar, which both read
        /// "leadershipAddon".
        /// </summary>
        private void _init(JsonData jsonData)
        {
            HeroSoul = ConvertUtils.GetDictIntNotNull("heroSoul", jsonData);
            // These keys lack the "Addon" suffix used by the star-up records, so "develop" and
            // "developAddon" are different fields.
            Develop = ConvertUtils.GetDictFloatNotNull("develop", jsonData);
            Assist = ConvertUtils.GetDictFloatNotNull("assist", jsonData);
            Military = ConvertUtils.GetDictFloatNotNull("military", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
