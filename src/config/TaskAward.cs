/*
 * Holds one task reward, a thing id and a count, read once from a LitJson row through ConvertUtils
 * NotNull helpers.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 任务奖励
    /// </summary>
    public sealed class TaskAward : BaseConfig
    {
        public TaskAward() { _init(null); _initI18n(null); }
        public TaskAward(JsonData jsonData) { _init(jsonData); }
        public TaskAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 物品id(thing表的Id)
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 物品数量
        /// </summary>
        public int Number { get; private set; }

        /// <summary>
        /// Both properties have private setters and are assigned only here, so they are fixed after
        /// construction.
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
