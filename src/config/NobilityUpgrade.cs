/*
 * Holds one item requirement for a rank upgrade, a thing id and the count needed, read once from a
 * LitJson row via ConvertUtils.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 爵位升级需求物品
    /// </summary>
    public sealed class NobilityUpgrade : BaseConfig
    {
        public NobilityUpgrade() { _init(null); _initI18n(null); }
        public NobilityUpgrade(JsonData jsonData) { _init(jsonData); }
        public NobilityUpgrade(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 所需物品id
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 所需物品数量
        /// </summary>
        public int Number { get; private set; }

        private void _init(JsonData jsonData)
        {
            ThingId = ConvertUtils.GetDictStringNotNull("thingId", jsonData);
            // Number is stored as read; no check that it is positive happens here.
            Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
