/*
 * Builds a static-building record: _init reads Id and MenuFunc from the main LitJson data, and
 * _initI18n reads the localized Name. Private setters fix the values after construction.
 */
using LitJson;

namespace config{
    public sealed class StaticBuilding : BaseConfig{
        public StaticBuilding() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Only _init runs, so Name stays null.
        /// </summary>
        public StaticBuilding(JsonData jsonData){
            _init(jsonData);
        }
    
        public StaticBuilding(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string MenuFunc {get; private set;}

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Read with GetDictString, unlike Id, which uses the NotNull variant.
            MenuFunc = ConvertUtils.GetDictString("menuFunc", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
