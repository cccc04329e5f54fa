/*
 * Holds one tribute goods record: an id and two integer amounts read from the data object. It has
 * no localized fields, so its i18n loader is empty and the second constructor argument is never
 * read.
 */
using LitJson;

namespace config {
    public sealed class DragonTributeGoods : BaseConfig { 
        public DragonTributeGoods() {
            _init(null);
            _initI18n(null);
        }

        public DragonTributeGoods(JsonData jsonData) {
            _init(jsonData);
        }

        public DragonTributeGoods(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public int DragonSoul { get; private set; }
        public int Obsidian { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            DragonSoul = ConvertUtils.GetDictIntNotNull("dragonSoul", jsonData);
            // Both amounts are stored as given, with no sign or range check.
            Obsidian = ConvertUtils.GetDictIntNotNull("obsidian", jsonData);
        }

        /// <summary>
        /// Does nothing; the localized object passed in is ignored.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n) {
        }
    }
}
