/*
 * Holds one challenge stage record. The data object gives its chapter, next stage, completion ids
 * and numbers, and three idle reward amounts, and the localized object gives the name. Chapter and
 * NextStage are id strings, not object references, so this class resolves neither.
 */
using LitJson;

namespace config {
    public sealed class ChallengeStage : BaseConfig {

        public ChallengeStage() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name stays null when no localized object is passed.
        /// </summary>
        public ChallengeStage(JsonData jsonData) {
            _init(jsonData);
        }
        
        public ChallengeStage(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Chapter { get; private set; }
        public string NextStage { get; private set; }
        public string CompleteThingIds { get; private set; }
        public string CompleteNumbers { get; private set; }
        public int AfkExp { get; private set; }
        public int AfkHeroSoul { get; private set; }
        public int AfkCrystal { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Chapter = ConvertUtils.GetDictStringNotNull("chapter", jsonData);
            // NextStage uses the plain reader, unlike Chapter, which uses the NotNull reader.
            NextStage = ConvertUtils.GetDictString("nextStage", jsonData);
            // CompleteThingIds and CompleteNumbers stay raw strings; this class neither splits
            // them nor checks that their entries pair up.
            CompleteThingIds = ConvertUtils.GetDictString("completeThingIds", jsonData);
            CompleteNumbers = ConvertUtils.GetDictStringNotNull("completeNumbers", jsonData);
            // The three idle amounts are plain ints stored as given, with no range check.
            AfkExp = ConvertUtils.GetDictIntNotNull("afkExp", jsonData);
            AfkHeroSoul = ConvertUtils.GetDictIntNotNull("afkHeroSoul", jsonData);
            AfkCrystal = ConvertUtils.GetDictIntNotNull("afkCrystal", jsonData);
        }
        
        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
