/*
 * Builds a category record with Id and an int IsNormalCategory from the main LitJson data and a
 * localized Title from a second object.
 */
using LitJson;

namespace config{
    public sealed class CityBoostCategory : BaseConfig{


        public CityBoostCategory() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, leaving Title null.
        /// </summary>
        public CityBoostCategory(JsonData jsonData){
            _init(jsonData);
        }
    
        public CityBoostCategory(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string Title {get; private set;}

        /// <summary>
        /// Stored as an int, not a bool, exactly as ConvertUtils returns it; no code here maps it
        /// to true or false.
        /// </summary>
        public int IsNormalCategory {get; private set;}

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            IsNormalCategory = ConvertUtils.GetDictIntNotNull("isNormalCategory", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
        }
    }
}
