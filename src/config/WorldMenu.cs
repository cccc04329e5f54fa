/*
 * Holds one world menu entry: a menu id list and a memo from the data object. It has no localized
 * fields.
 */
using LitJson;

namespace config {
    public sealed class WorldMenu : BaseConfig {
        public WorldMenu() {
            _init(null);
            _initI18n(null);
        }

        public WorldMenu(JsonData jsonData) {
            _init(jsonData);
        }
        
        public WorldMenu(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string MenuIds { get; private set; }
        public string Memo { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // MenuIds stays a raw string and is not split here.
            MenuIds = ConvertUtils.GetDictStringNotNull("menuIds", jsonData);
            // Memo uses the plain reader, unlike MenuIds.
            Memo = ConvertUtils.GetDictString("memo", jsonData);
        }

        /// <summary>
        /// Empty, so the localized object is ignored.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n) {
        }
    }
}
