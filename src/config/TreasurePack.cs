/*
 * Holds one chest content entry: a thing id, a count, an int probability and a group number, read
 * once from a LitJson row via ConvertUtils.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 神秘宝箱
    /// </summary>
    public sealed class TreasurePack : BaseConfig
    {
        public TreasurePack() { _init(null); _initI18n(null); }
        public TreasurePack(JsonData jsonData) { _init(jsonData); }
        public TreasurePack(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// thing表Id
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Number { get; private set; }

        /// <summary>
        /// 机率
        /// </summary>
        public int Probability { get; private set; }

        /// <summary>
        /// 组号
        /// </summary>
        public int ThingGroup { get; private set; }

        private void _init(JsonData jsonData)
        {
            ThingId = ConvertUtils.GetDictString("thingId", jsonData);
            Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
            // Probability is an int here, unlike the float probability in the timed reward tables,
            // so values such as 30 are whole numbers. How rows sharing one ThingGroup are combined
            // is left to callers.
            Probability = ConvertUtils.GetDictIntNotNull("probability", jsonData);
            ThingGroup = ConvertUtils.GetDictIntNotNull("thingGroup", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
