/*
 * Holds one rank reward tier: a starting castle level, the highest rank covered, and
 * comma-separated reward ids and counts. All four values are read once from a LitJson row through
 * ConvertUtils.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 排行活动奖励
    /// </summary>
    public sealed class EventRankAward : BaseConfig
    {
        public EventRankAward() { _init(null); _initI18n(null); }
        public EventRankAward(JsonData jsonData) { _init(jsonData); }
        public EventRankAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 起点城堡等级
        /// </summary>
        public int StartCastleLevel { get; private set; }

        /// <summary>
        /// 最大几名
        /// </summary>
        public int MaxRank { get; private set; }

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
            StartCastleLevel = ConvertUtils.GetDictIntNotNull("startCastleLevel", jsonData);
            // MaxRank is stored as given. This class does not relate it to other rows, so the rank
            // range of each tier is defined only by the data and by whoever compares rows.
            MaxRank = ConvertUtils.GetDictIntNotNull("maxRank", jsonData);
            ThingIds = ConvertUtils.GetDictStringNotNull("thingIds", jsonData);
            Numbers = ConvertUtils.GetDictStringNotNull("numbers", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
