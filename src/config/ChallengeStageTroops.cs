/*
 * Describes the defending and attacking forces of one challenge stage, loaded from a single JSON
 * object. Defender troops and wall and battery levels use NotNull readers and are plain values.
 * Hero, attacking troop, dragon and buff fields use the plain readers, and their numeric fields
 * are int?, so a stage can leave them unset. Troop ids, troop numbers, buff ids and buff values
 * stay as raw strings that this class never splits or parses.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class ChallengeStageTroops : BaseConfig
    {
        /// <summary>
        /// These are five public quality strings. HeroQuality is assigned straight from JSON and is
        /// not compared against them during construction.
        /// </summary>
        public const string HEROQUALITY_WHITE = "white";
        public const string HEROQUALITY_GREEN = "green";
        public const string HEROQUALITY_BLUE = "blue";
        public const string HEROQUALITY_PURPLE = "purple";
        public const string HEROQUALITY_GOLD = "gold";

        public ChallengeStageTroops()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one skips _initI18n. Because that method is
        /// empty, the resulting object is the same.
        /// </summary>
        public ChallengeStageTroops(JsonData jsonData)
        {
            _init(jsonData);
        }

        public ChallengeStageTroops(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 城防兵id
        public string SoldierIds { get; private set; }
        // 城防兵数量(可以是以,号分割的区间，比如100~300)
        public string SoldierNumbers { get; private set; }

        // 城墙等级
        public int WallLevel { get; private set; }
        // 箭塔等级
        public int BatteryLevel { get; private set; }


        // 英雄 机械师、步兵、坦克 之一
        public string Hero { get; private set; }
        // 英雄品质 白绿蓝紫金 之一
        public string HeroQuality { get; private set; }
        // 星级
        public int? HeroStar { get; private set; }
        // 等级
        public int? HeroLevel { get; private set; }

        // 带队部队id 步兵、骑兵、坦克、射手 之一
        public string AttackSoldierIds { get; private set; }
        // 带队部队数量(可以是以,号分割的区间，比如100~300)
        public string AttackSoldierNumbers { get; private set; }

        // 龙id azure fury rage 之一
        public string DragonId { get; private set; }
        // 龙等级
        public int? DragonLevel { get; private set; }

        // 英雄属性id 军事、内政、经济之一
        public string BuffIds { get; private set; }
        // 英雄属性值
        public string BuffValues { get; private set; }

        private void _init(JsonData jsonData)
        {
            // The defender fields and the two level fields use the NotNull readers. From "hero"
            // onward, every read switches to the plain readers.
            SoldierIds = ConvertUtils.GetDictStringNotNull("soldierIds", jsonData);
            SoldierNumbers = ConvertUtils.GetDictStringNotNull("soldierNumbers", jsonData);
            WallLevel = ConvertUtils.GetDictIntNotNull("wallLevel", jsonData);
            BatteryLevel = ConvertUtils.GetDictIntNotNull("batteryLevel", jsonData);
            this.Hero = ConvertUtils.GetDictString("hero", jsonData);
            HeroQuality = ConvertUtils.GetDictString("heroQuality", jsonData);
            // HeroStar and HeroLevel are int?, so callers must check HasValue before using Value,
            // unlike WallLevel and BatteryLevel.
            HeroStar = ConvertUtils.GetDictInt("heroStar", jsonData);
            HeroLevel = ConvertUtils.GetDictInt("heroLevel", jsonData);
            // These are stored as unparsed strings. Any list or range written in them, such as the
            // one described for SoldierNumbers, is left to callers to interpret.
            AttackSoldierIds = ConvertUtils.GetDictString("attackSoldierIds", jsonData);
            AttackSoldierNumbers = ConvertUtils.GetDictString("attackSoldierNumbers", jsonData);
            DragonId = ConvertUtils.GetDictString("dragonId", jsonData);
            // DragonLevel is int?, like the hero fields, while DragonId is a plain string.
            DragonLevel = ConvertUtils.GetDictInt("dragonLevel", jsonData);
            // BuffIds and BuffValues are read as two separate strings, and nothing here checks
            // that they contain the same number of entries.
            this.BuffIds = ConvertUtils.GetDictString("buffIds", jsonData);
            BuffValues = ConvertUtils.GetDictString("buffValues", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
