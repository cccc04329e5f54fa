/*
 * Describes one hero star-up row: a fragment count, four integer attribute additions and a power
 * score, all read from one JSON object with GetDictIntNotNull. The additions are whole numbers
 * here, unlike HeroUpgrade, whose attribute values are floats. Every constructor runs _init, the
 * only place these properties are set.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class HeroUpStar : BaseConfig
    {
        public HeroUpStar()
        {
            _init(null);
            _initI18n(null);
        }

        public HeroUpStar(JsonData jsonData)
        {
            _init(jsonData);
        }

        public HeroUpStar(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 升星消耗
        public int FragmentNum { get; private set; }
        // 发育加成
        public int DevelopAddon { get; private set; }
        // 助攻加成
        public int AssistAddon { get; private set; }
        // 军事加成
        public int MilitaryAddon { get; private set; }
        // 统帅加成
        public int LeadershipAddon { get; private set; }
        // 提升战力积分
        public int Power { get; private set; }

        /// <summary>
        /// Key order matches property order. Adding a field needs both a property with a private
        /// setter and a matching read here.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            FragmentNum = ConvertUtils.GetDictIntNotNull("fragmentNum", jsonData);
            DevelopAddon = ConvertUtils.GetDictIntNotNull("developAddon", jsonData);
            AssistAddon = ConvertUtils.GetDictIntNotNull("assistAddon", jsonData);
            MilitaryAddon = ConvertUtils.GetDictIntNotNull("militaryAddon", jsonData);
            LeadershipAddon = ConvertUtils.GetDictIntNotNull("leadershipAddon", jsonData);
            // Power is read like the other fields, so this record carries a power score that
            // HeroUpSubStar lacks.
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
