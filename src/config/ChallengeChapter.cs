/*
 * Holds one challenge chapter record: id, unlock castle level and map from the data object, and
 * the display name from the localized object. All of these are fixed once a constructor returns.
 */
using LitJson;

namespace config {
    public sealed class ChallengeChapter : BaseConfig {
        
        public ChallengeChapter() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name stays null here because _initI18n is not called.
        /// </summary>
        public ChallengeChapter(JsonData jsonData) {
            _init(jsonData);
        }

        public ChallengeChapter(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public int UnlockCastleLevel { get; private set; }
        public string Map { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // UnlockCastleLevel is a plain int, so the NotNull reader's result is stored directly
            // with no range check.
            UnlockCastleLevel = ConvertUtils.GetDictIntNotNull("unlockCastleLevel", jsonData);
            Map = ConvertUtils.GetDictStringNotNull("map", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
