/*
 * Holds one monster record: id and troop type from the data object, plus the localized name and
 * description.
 */
using LitJson;

namespace config {
    public sealed class Monster : BaseConfig {
        // 部队类型
        public const string TYPE_INFANTRY = "infantry";
        public const string TYPE_MASTER = "master";
        public const string TYPE_CAVALRY = "cavalry";
        public const string TYPE_SIEGE = "siege";

        public Monster() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name and Description stay null.
        /// </summary>
        public Monster(JsonData jsonData) {
            _init(jsonData);
        }

        public Monster(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public string Description { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Type is read with the NotNull reader but is not checked against the constants above.
            Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
