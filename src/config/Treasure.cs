/*
 * Holds one treasure record: level, fragment count, disappear time and award pack from the data
 * object, plus the localized name, description and fragment name.
 */
using LitJson;

namespace config {
    public sealed class Treasure : BaseConfig {
        public Treasure() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name, Description and FragmentName all stay null.
        /// </summary>
        public Treasure(JsonData jsonData) {
            _init(jsonData);
        }

        public Treasure(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public int Level { get; private set; }
        public string Description { get; private set; }
        public int FragmentNumber { get; private set; }
        public int DisappearTime { get; private set; }
        public string FragmentName { get; private set; }
        public string AwardPack { get; private set; }
        
        private void _init(JsonData jsonData) {
            // Every field read here uses a NotNull reader.
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Level = ConvertUtils.GetDictIntNotNull("level", jsonData);
            FragmentNumber = ConvertUtils.GetDictIntNotNull("fragmentNumber", jsonData);
            // DisappearTime is a plain int stored as given; this class does not check its range.
            DisappearTime = ConvertUtils.GetDictIntNotNull("disappearTime", jsonData);
            AwardPack = ConvertUtils.GetDictStringNotNull("awardPack", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
            // FragmentName comes from the localized object while FragmentNumber comes from the
            // data object, so a record built without localization keeps the count but not the
            // name.
            FragmentName = ConvertUtils.GetDictStringNotNull("fragmentName", jsonDataI18n);
        }
    }
}
