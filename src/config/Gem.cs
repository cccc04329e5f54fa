/*
 * Holds one gem record: buffs, effect values, next gem id, combined count and level from the data
 * object, plus the localized name.
 */
using LitJson;

namespace config {
    public sealed class Gem : BaseConfig {
        public Gem() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name stays null.
        /// </summary>
        public Gem(JsonData jsonData) {
            _init(jsonData);
        }

        public Gem(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Buffs { get; private set; }
        public string EffectValues { get; private set; }
        public string NextGemId { get; private set; }
        public int? CombinedNum { get; private set; }
        public int Level { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Buffs and EffectValues are raw strings read with the NotNull reader; nothing here
            // checks that their entry counts match.
            Buffs = ConvertUtils.GetDictStringNotNull("buffs", jsonData);
            EffectValues = ConvertUtils.GetDictStringNotNull("effectValues", jsonData);
            // NextGemId uses the plain reader and CombinedNum is an int? from GetDictInt, so check
            // CombinedNum.HasValue before using it in arithmetic.
            NextGemId = ConvertUtils.GetDictString("nextGemId", jsonData);
            CombinedNum = ConvertUtils.GetDictInt("combinedNum", jsonData);
            Level = ConvertUtils.GetDictIntNotNull("level", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
