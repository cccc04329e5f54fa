/*
 * Holds one vassal title: buff ids and buff values from the data object, plus the localized name.
 */
using LitJson;

namespace config {
    public sealed class VassalTitle : BaseConfig {
        public VassalTitle() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name stays null.
        /// </summary>
        public VassalTitle(JsonData jsonData) {
            _init(jsonData);
        }

        public VassalTitle(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Buffs { get; private set; }
        public string BuffValues { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Buffs and BuffValues are raw strings read with the NotNull reader; nothing here
            // parses them or checks that their counts match.
            Buffs = ConvertUtils.GetDictStringNotNull("buffs", jsonData);
            BuffValues = ConvertUtils.GetDictStringNotNull("buffValues", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
