/*
 * Maps an id from the data object to a display name from the localized object; the record does not
 * change after construction.
 */
using LitJson;

namespace config {
    public sealed class MapTypeName : BaseConfig {
        public MapTypeName() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name stays null, so the record holds only its id.
        /// </summary>
        public MapTypeName(JsonData jsonData) {
            _init(jsonData);
        }

        public MapTypeName(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            // The name is the only field this type reads from the localized object.
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
