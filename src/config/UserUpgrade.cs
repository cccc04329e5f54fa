/*
 * Holds one player level row read from JSON: six non-nullable ints and one float attack value.
 * Every field uses a NotNull reader, so the type has no nullable members, and the values are fixed
 * after construction.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class UserUpgrade : BaseConfig
    {
        public UserUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public UserUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public UserUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // exp
        public int Exp { get; private set; }
        // 人才天赋商店重置次数
        public int TalentPoint { get; private set; }
        // 军衔积分
        public int Power { get; private set; }
        // 等级上限
        public int HeroLevelLimit { get; private set; }
        // 击杀玩家英雄眩晕
        public int KillWaitTime { get; private set; }
        // 被击杀英雄复活
        public int EscapeTime { get; private set; }
        // 同联盟成员伤害减益
        public float AttackValue { get; private set; }

        /// <summary>
        /// Each key is the camelCase form of its property name; for example, "killWaitTime" feeds
        /// KillWaitTime.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            Exp = ConvertUtils.GetDictIntNotNull("exp", jsonData);
            TalentPoint = ConvertUtils.GetDictIntNotNull("talentPoint", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
            HeroLevelLimit = ConvertUtils.GetDictIntNotNull("heroLevelLimit", jsonData);
            KillWaitTime = ConvertUtils.GetDictIntNotNull("killWaitTime", jsonData);
            EscapeTime = ConvertUtils.GetDictIntNotNull("escapeTime", jsonData);
            // AttackValue is the only float here, so a stored 0.5 loads as 0.5f rather than 0.
            AttackValue = ConvertUtils.GetDictFloatNotNull("attackValue", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
