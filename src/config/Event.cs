/*
 * Builds an event record from two LitJson sources: _init reads Id, the int fields Preparation,
 * Disappear and IsSetting, and Icon from the main data, while _initI18n reads Title, Description,
 * Detail and PointDescription from a localized object. The two methods write separate properties
 * and all setters are private, so a record is fixed once constructed.
 */
using LitJson;

namespace config{
    public sealed class Event : BaseConfig{

        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public Event() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Only _init runs, so Title, Description, Detail and PointDescription all stay null.
        /// </summary>
        public Event(JsonData jsonData){
            _init(jsonData);
        }
    
        public Event(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Title {get; private set;}

        public string Description {get; private set;}

        public string Detail {get; private set;}

        public string PointDescription {get; private set;}

        public int Preparation {get; private set;}

        public int Disappear {get; private set;}

        public string Icon {get; private set;}

        /// <summary>
        /// Kept as the int read from the data; nothing here converts it to a bool.
        /// </summary>
        public int IsSetting {get; private set;}

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Preparation = ConvertUtils.GetDictIntNotNull("preparation", jsonData);
            Disappear = ConvertUtils.GetDictIntNotNull("disappear", jsonData);
            Icon = ConvertUtils.GetDictString("icon", jsonData);
            IsSetting = ConvertUtils.GetDictIntNotNull("isSetting", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
            // Detail and PointDescription use GetDictString while Title and Description above use
            // the NotNull variant.
            Detail = ConvertUtils.GetDictString("detail", jsonDataI18n);
            PointDescription = ConvertUtils.GetDictString("pointDescription", jsonDataI18n);
        }
    }
}
