/*
 * Holds one buff entry, a buff key string and a float value, read once from a LitJson row via
 * ConvertUtils; the i18n step is empty.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 爵位buff
    /// </summary>
    public sealed class NobilityBuff : BaseConfig
    {
        public NobilityBuff() { _init(null); _initI18n(null); }
        public NobilityBuff(JsonData jsonData) { _init(jsonData); }
        public NobilityBuff(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// Buff
        /// </summary>
        public string Buff { get; private set; }

        /// <summary>
        /// Buff值
        /// </summary>
        public float BuffValue { get; private set; }

        private void _init(JsonData jsonData)
        {
            Buff = ConvertUtils.GetDictStringNotNull("buff", jsonData);
            // BuffValue is a float, so the data may give fractional amounts such as 0.05 without
            // rounding.
            BuffValue = ConvertUtils.GetDictFloatNotNull("buffValue", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
