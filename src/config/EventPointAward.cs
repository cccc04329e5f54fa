/*
 * Holds one reward tier of a points event: a castle level, a point threshold and two
 * comma-separated lists of reward thing ids and counts. All four values are read once from a
 * LitJson row via ConvertUtils.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 城建积分收集活动奖励
    /// </summary>
    public sealed class EventPointAward : BaseConfig
    {
        public EventPointAward() { _init(null); _initI18n(null); }
        public EventPointAward(JsonData jsonData) { _init(jsonData); }
        public EventPointAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 城堡等级
        /// </summary>
        public int CastleLevel { get; private set; }

        /// <summary>
        /// 积分
        /// </summary>
        public int Point { get; private set; }

        /// <summary>
        /// 奖励物品ID，逗号分割
        /// </summary>
        public string ThingIds { get; private set; }

        /// <summary>
        /// 奖励物品数量，逗号分割
        /// </summary>
        public string Numbers { get; private set; }

        private void _init(JsonData jsonData)
        {
            CastleLevel = ConvertUtils.GetDictIntNotNull("castleLevel", jsonData);
            Point = ConvertUtils.GetDictIntNotNull("point", jsonData);
            // Both lists stay as raw strings. Nothing here splits them or checks that ids such as
            // "a,b" are matched by the same number of counts, such as "5,10".
            ThingIds = ConvertUtils.GetDictStringNotNull("thingIds", jsonData);
            Numbers = ConvertUtils.GetDictStringNotNull("numbers", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
