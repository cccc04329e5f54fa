/*
 * Builds a record of Id and Name, both read from the main LitJson data in _init.
 */
using LitJson;

namespace config{
    public sealed class LockedUserFigure : BaseConfig{

        public LockedUserFigure() {
            _init(null);
            _initI18n(null);
        }

        public LockedUserFigure(JsonData jsonData){
            _init(jsonData);
        }
    
        public LockedUserFigure(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string Name {get; private set;}

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Name comes from the main data, not the localized object, so the one-argument
            // constructor already sets it and _initI18n has nothing to do.
            Name = ConvertUtils.GetDictStringNotNull("name", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
        }
    }
}
