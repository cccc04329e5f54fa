/*
 * Holds one rally time option: a minute count from the data object and display text from the
 * localized object.
 */
using LitJson;

namespace config {
    public sealed class RallyTime : BaseConfig {
        public RallyTime() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Text stays null.
        /// </summary>
        public RallyTime(JsonData jsonData) {
            _init(jsonData);
        }

        public RallyTime(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public int Minute { get; private set; }
        public string Text { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Minute is a plain int with no range check, so zero or negative values pass through.
            Minute = ConvertUtils.GetDictIntNotNull("minute", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            // The localized key here is "text", not "name".
            Text = ConvertUtils.GetDictStringNotNull("text", jsonDataI18n);
        }
    }
}
