/*
 * Holds one reward entry, a thing id and a count, read once from a LitJson row via ConvertUtils.
 * Its i18n step sets nothing, so the one-argument and two-argument constructors give the same
 * result.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 主城形象活动奖励
    /// </summary>
    public sealed class CastleFundEventAward : BaseConfig
    {
        public CastleFundEventAward() { _init(null); _initI18n(null); }
        public CastleFundEventAward(JsonData jsonData) { _init(jsonData); }
        public CastleFundEventAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 奖励物品ID
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 奖励物品数量
        /// </summary>
        public int Number { get; private set; }

        /// <summary>
        /// Reads the keys "thingId" and "number"; a column renamed in the data must be renamed here
        /// too.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            ThingId = ConvertUtils.GetDictStringNotNull("thingId", jsonData);
            Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
