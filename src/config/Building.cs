/*
 * Builds a building record from two LitJson sources: _init reads the id, land, count limit, bonus,
 * menu and upgrade keys from the main data, and _initI18n reads the localized name and description
 * from a second object. The two methods write separate properties, so their order does not change
 * the result. All setters are private, so values are fixed once a constructor returns.
 */
using LitJson;

namespace config{
    public sealed class Building : BaseConfig{
        public Building() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, so Name and Description keep their default of null.
        /// </summary>
        public Building(JsonData jsonData){
            _init(jsonData);
        }
    
        public Building(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string Description {get; private set;}

        public string DefaultLand {get; private set;}

        public int MaxNumber {get; private set;}

        public string ExtraBonusBuff {get; private set;}

        /// <summary>
        /// Nullable int, so it can hold null where MaxNumber, a plain int, cannot.
        /// </summary>
        public int? ExtraBonus {get; private set;}

        public string MenuFunc {get; private set;}

        public string UpgradeKey {get; private set;}

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            DefaultLand = ConvertUtils.GetDictString("defaultLand", jsonData);
            MaxNumber = ConvertUtils.GetDictIntNotNull("maxNumber", jsonData);
            ExtraBonusBuff = ConvertUtils.GetDictString("extraBonusBuff", jsonData);
            ExtraBonus = ConvertUtils.GetDictInt("extraBonus", jsonData);
            MenuFunc = ConvertUtils.GetDictString("menuFunc", jsonData);
            UpgradeKey = ConvertUtils.GetDictString("upgradeKey", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
