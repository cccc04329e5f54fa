/*
 * Builds a castle-unlock record: _init reads Id and UnlockLevel from the main LitJson data, and
 * _initI18n reads Description from a localized object. Setters are private, so the values stay as
 * the constructor left them.
 */
using LitJson;

namespace config{
    public sealed class CastleUnlock : BaseConfig{
        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public CastleUnlock() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Only _init runs here, so Description keeps its default of null while Id and UnlockLevel
        /// are set.
        /// </summary>
        public CastleUnlock(JsonData jsonData){
            _init(jsonData);
        }
    
        public CastleUnlock(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Description {get; private set;}

        public int UnlockLevel {get; private set;}

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            UnlockLevel = ConvertUtils.GetDictIntNotNull("unlockLevel", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
