/*
 * Holds one daily task reward, a thing id and a count, read once from a LitJson row through
 * ConvertUtils NotNull helpers; _initI18n is empty.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 每日任务
    /// </summary>
    public sealed class DailyTaskAward : BaseConfig
    {
        /// <summary>
        /// Null goes to both init methods here, so the result depends on how ConvertUtils treats a
        /// null row.
        /// </summary>
        public DailyTaskAward() { _init(null); _initI18n(null); }
        public DailyTaskAward(JsonData jsonData) { _init(jsonData); }
        public DailyTaskAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 物品id(thing表的Id)
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 物品数量
        /// </summary>
        public int Number { get; private set; }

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
