/*
 * Uses the same attribute layout as HeroUpStar but has a Star count in place of a power score: a
 * fragment count, a star number and four integer attribute additions. All are non-nullable and
 * read once from JSON in _init.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class HeroUpSubStar : BaseConfig
    {
        public HeroUpSubStar()
        {
            _init(null);
            _initI18n(null);
        }

        public HeroUpSubStar(JsonData jsonData)
        {
            _init(jsonData);
        }

        public HeroUpSubStar(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }


        //消耗碎片
        public int FragmentNum { get; private set; }
        //升星数目
        public int Star { get; private set; }
        //发育
        public int DevelopAddon { get; private set; }
        //助攻
        public int AssistAddon { get; private set; }
        //军事
        public int MilitaryAddon { get; private set; }
        //统帅
        public int LeadershipAddon { get; private set; }

        /// <summary>
        /// This record has no Power property, unlike HeroUpStar, so no "power" key is read.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            // FragmentNum reads the same "fragmentNum" key as HeroUpStar, so both records share
            // that field name.
            FragmentNum = ConvertUtils.GetDictIntNotNull("fragmentNum", jsonData);
            // Star is a plain int read from "star", and nothing here limits its range.
            Star = ConvertUtils.GetDictIntNotNull("star", jsonData);
            DevelopAddon = ConvertUtils.GetDictIntNotNull("developAddon", jsonData);
            AssistAddon = ConvertUtils.GetDictIntNotNull("assistAddon", jsonData);
            MilitaryAddon = ConvertUtils.GetDictIntNotNull("militaryAddon", jsonData);
            LeadershipAddon = ConvertUtils.GetDictIntNotNull("leadershipAddon", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
