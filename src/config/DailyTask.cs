/*
 * Builds a daily-task record in which only Id comes from the main LitJson data; Name and Summary
 * both come from the localized object read in _initI18n.
 */
using LitJson;

namespace config{
    public sealed class DailyTask : BaseConfig{

        public DailyTask() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// With no localized data, this constructor sets only Id; Name and Summary remain null.
        /// </summary>
        public DailyTask(JsonData jsonData){
            _init(jsonData);
        }
    
        public DailyTask(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string Summary {get; private set;}

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Summary = ConvertUtils.GetDictStringNotNull("summary", jsonDataI18n);
        }
    }
}
