/*
 * Builds a statistics-category record with Id and an int IsPersonal from the main LitJson data and
 * a localized Title from a second object.
 */
using LitJson;

namespace config{
    public sealed class UserDataStatisticsCategory : BaseConfig{


        public UserDataStatisticsCategory() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, leaving Title null.
        /// </summary>
        public UserDataStatisticsCategory(JsonData jsonData){
            _init(jsonData);
        }
    
        public UserDataStatisticsCategory(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string Title {get; private set;}

        /// <summary>
        /// Kept as an int, not a bool; nothing here maps it to true or false.
        /// </summary>
        public int IsPersonal {get; private set;}

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            IsPersonal = ConvertUtils.GetDictIntNotNull("isPersonal", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
        }
    }
}
