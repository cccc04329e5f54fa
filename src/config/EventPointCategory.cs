/*
 * Builds an event-point category record: _init reads Id, Rules and Icon from the main LitJson
 * data, and _initI18n reads the localized Title. Rules is kept as one string; nothing here splits
 * or parses it, and private setters keep all values fixed after construction.
 */
using LitJson;

namespace config{
    public sealed class EventPointCategory : BaseConfig{
        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public EventPointCategory() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, leaving Title null.
        /// </summary>
        public EventPointCategory(JsonData jsonData){
            _init(jsonData);
        }
    
        public EventPointCategory(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Title {get; private set;}

        public string Rules {get; private set;}

        public string Icon {get; private set;}

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Read with the NotNull variant, unlike Icon on the next line.
            Rules = ConvertUtils.GetDictStringNotNull("rules", jsonData);
            Icon = ConvertUtils.GetDictString("icon", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
        }
    }
}
