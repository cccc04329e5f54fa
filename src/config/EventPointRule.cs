/*
 * Builds an event-point rule: _init reads Id and two ints, UnitValue and UnitPoint, from the main
 * LitJson data, and _initI18n reads the localized Title. No arithmetic happens here; the class
 * only stores the pair as read, behind private setters.
 */
using LitJson;

namespace config{
    public sealed class EventPointRule : BaseConfig{
        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public EventPointRule() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Only _init runs, so Title stays null.
        /// </summary>
        public EventPointRule(JsonData jsonData){
            _init(jsonData);
        }
    
        public EventPointRule(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Title {get; private set;}

        /// <summary>
        /// Plain int, like UnitPoint, so neither can hold null.
        /// </summary>
        public int UnitValue {get; private set;}

        public int UnitPoint {get; private set;}

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            UnitValue = ConvertUtils.GetDictIntNotNull("unitValue", jsonData);
            UnitPoint = ConvertUtils.GetDictIntNotNull("unitPoint", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
        }
    }
}
