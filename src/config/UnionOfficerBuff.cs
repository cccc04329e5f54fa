/*
 * Holds one union officer buff: a buff id and its float value from the data object. It has no
 * localized fields.
 */
using LitJson;

namespace config {
    public sealed class UnionOfficerBuff : BaseConfig {
        public UnionOfficerBuff() {
            _init(null);
            _initI18n(null);
        }

        public UnionOfficerBuff(JsonData jsonData) {
            _init(jsonData);
        }

        public UnionOfficerBuff(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Buff { get; private set; }
        public float BuffValue { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Buff = ConvertUtils.GetDictStringNotNull("buff", jsonData);
            // BuffValue is a plain float, unlike TempleDecree's float?, so it is read with
            // GetDictFloatNotNull.
            BuffValue = ConvertUtils.GetDictFloatNotNull("buffValue", jsonData);
        }

        /// <summary>
        /// Empty, so the second constructor argument is ignored.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n) {
        }
    }
}
