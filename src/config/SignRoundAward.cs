/*
 * Holds one daily sign-in reward, a thing id and a count, read once from a LitJson row via
 * ConvertUtils; the i18n step sets nothing.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 日常签到奖励表
    /// </summary>
    public sealed class SignRoundAward : BaseConfig
    {
        public SignRoundAward() { _init(null); _initI18n(null); }
        public SignRoundAward(JsonData jsonData) { _init(jsonData); }
        public SignRoundAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 物品id
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Number { get; private set; }

        /// <summary>
        /// Uses the same "thingId" and "number" keys as the other single-item reward tables here.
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
