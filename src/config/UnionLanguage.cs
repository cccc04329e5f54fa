/*
 * Holds one union language option: order number, default flag and code from the data object, plus
 * the localized name.
 */
using LitJson;

namespace config {
    public sealed class UnionLanguage : BaseConfig {
        public UnionLanguage() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name stays null.
        /// </summary>
        public UnionLanguage(JsonData jsonData) {
            _init(jsonData);
        }

        public UnionLanguage(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public int OrderNum { get; private set; }
        public int IsDefault { get; private set; }
        public int UnityCode { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // OrderNum is stored as given; this class neither sorts by it nor removes duplicates.
            OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
            // IsDefault is an int, not a bool; this class neither limits it to 0 or 1 nor ensures
            // that only one entry is the default.
            IsDefault = ConvertUtils.GetDictIntNotNull("isDefault", jsonData);
            // UnityCode is stored as an int and is not converted here.
            UnityCode = ConvertUtils.GetDictIntNotNull("unityCode", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
