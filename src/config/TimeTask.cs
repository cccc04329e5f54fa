/*
 * Builds a timed-task record: _init reads Id, Type, Quality, the int Time and the float
 * Probability from the main LitJson data, and _initI18n reads the localized Name. Type and Quality
 * are plain strings; the constants below name their values.
 */
using LitJson;

namespace config{
    public sealed class TimeTask : BaseConfig{
        /// <summary>
        /// Named values for Type and, below, for Quality; _init stores both strings as read without
        /// checking them against this list.
        /// </summary>
        public const string TYPE_INTERIOR = "interior";

        public const string TYPE_UNION = "union";

        public const string QUALITY_WHITE = "white";

        public const string QUALITY_GREEN = "green";

        public const string QUALITY_BLUE = "blue";

        public const string QUALITY_PURPLE = "purple";

        public const string QUALITY_GOLD = "gold";

        public TimeTask() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, so Name stays null.
        /// </summary>
        public TimeTask(JsonData jsonData){
            _init(jsonData);
        }
    
        public TimeTask(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string Type{get; private set;}

        public string Quality{get; private set;}

        public int Time {get; private set;}

        /// <summary>
        /// Stored as read; no range such as 0 to 1 is enforced here.
        /// </summary>
        public float Probability {get; private set;}

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
            Quality = ConvertUtils.GetDictStringNotNull("quality", jsonData);
            Time = ConvertUtils.GetDictIntNotNull("time", jsonData);
            Probability = ConvertUtils.GetDictFloatNotNull("probability", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
