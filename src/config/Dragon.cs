/*
 * Holds one dragon record: talent and aura ids, unlock castle level, dragon soul amount and unlock
 * goods from the data object, plus name and description from the localized object. Properties are
 * assigned only inside the two loaders.
 */
using LitJson;

namespace config {
    public sealed class Dragon : BaseConfig {
        public Dragon() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name and Description stay null with this constructor.
        /// </summary>
        public Dragon(JsonData jsonData) {
            _init(jsonData);
        }

        public Dragon(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string Talent { get; private set; }
        public string Auras { get; private set; }
        public int UnlockCastleLevel { get; private set; }
        public int UnlockDragonSoul { get; private set; }
        public string UnlockGoods { get; private set; }
        public string UnlockGoodsNumber { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Talent and Auras are id strings kept unparsed.
            Talent = ConvertUtils.GetDictStringNotNull("talent", jsonData);
            Auras = ConvertUtils.GetDictStringNotNull("auras", jsonData);
            UnlockCastleLevel = ConvertUtils.GetDictIntNotNull("unlockCastleLevel", jsonData);
            UnlockDragonSoul = ConvertUtils.GetDictIntNotNull("unlockDragonSoul", jsonData);
            // UnlockGoods and UnlockGoodsNumber are separate raw strings read with the plain
            // reader; nothing here checks that their entries match up.
            UnlockGoods = ConvertUtils.GetDictString("unlockGoods", jsonData);
            UnlockGoodsNumber = ConvertUtils.GetDictString("unlockGoodsNumber", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
