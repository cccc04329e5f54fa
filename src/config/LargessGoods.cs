/*
 * Holds one record pairing an id with an integer Number from the data object; it has no localized
 * fields.
 */
using LitJson;

namespace config {
    public sealed class LargessGoods : BaseConfig {
        public LargessGoods() { 
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Reads the same fields as the two-argument constructor, because the i18n loader reads
        /// nothing.
        /// </summary>
        public LargessGoods(JsonData jsonData) {
            _init(jsonData);
        }

        public LargessGoods(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public int Number { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
        }

        /// <summary>
        /// Empty, so the localized object is ignored.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n) {
        }
    }
}
