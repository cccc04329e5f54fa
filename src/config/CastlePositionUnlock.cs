/*
 * Builds a record tying an Id to a BuildingId and an int Level, all three read by key from the
 * main LitJson data in _init. Nothing is localized, so _initI18n is empty and the one-argument
 * constructor produces the same fields as the two-argument one.
 */
using LitJson;

namespace config{
    public sealed class CastlePositionUnlock : BaseConfig{
        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public CastlePositionUnlock() {
            _init(null);
            _initI18n(null);
        }

        public CastlePositionUnlock(JsonData jsonData){
            _init(jsonData);
        }
    
        public CastlePositionUnlock(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string BuildingId {get; private set;}

        /// <summary>
        /// Plain int rather than int?, so it cannot hold null.
        /// </summary>
        public int Level {get; private set;}
        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            BuildingId = ConvertUtils.GetDictStringNotNull("buildingId", jsonData);
            Level = ConvertUtils.GetDictIntNotNull("level", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
        }
    }
}
