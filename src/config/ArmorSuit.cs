/*
 * Holds one armor suit record: the data object gives the id and two material id strings, and the
 * optional localized object gives the name. Properties are set only during construction.
 */
using LitJson;

namespace config {
    public sealed class ArmorSuit : BaseConfig {
        
        public ArmorSuit() {
            _init(null);
            _initI18n(null);
        }
        
        /// <summary>
        /// Without the localized object, Name stays null.
        /// </summary>
        public ArmorSuit(JsonData jsonData) {
            _init(jsonData);
        }
        
        public ArmorSuit(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        
        public string Id { get; private set; }
        public string Name { get; private set; }
        public string MaterialChestIds { get; private set; }
        public string MaterialMoneyShopIds { get; private set; }
        
        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Both material id lists stay raw strings read with the plain reader; this class does
            // not split them.
            MaterialChestIds = ConvertUtils.GetDictString("materialChestIds", jsonData);
            MaterialMoneyShopIds = ConvertUtils.GetDictString("materialMoneyShopIds", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
