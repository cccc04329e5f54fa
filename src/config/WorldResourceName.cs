/*
 * Maps a world resource id from the data object to a localized name; nothing else is stored.
 */
using LitJson;

namespace config {
    public sealed class WorldResourceName : BaseConfig {
        public WorldResourceName() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name stays null.
        /// </summary>
        public WorldResourceName(JsonData jsonData) {
            _init(jsonData);
        }

        public WorldResourceName(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            // Only the name is read from the localized object.
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
