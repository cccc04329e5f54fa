/*
 * Builds an upgrade-key record: _init takes Id, NumberFormat and Buffs from the main LitJson data,
 * and _initI18n takes Name from a localized object, each by string key through ConvertUtils.
 * Setters are private, so the record does not change after construction.
 */
using LitJson;

namespace config{
    public sealed class BuildingUpgradeKey : BaseConfig{
        #region Public Const String
        /// <summary>
        /// Named values for NumberFormat; _init stores the string as read and does not check it
        /// against this list.
        /// </summary>
        public const string NUMBERFORMAT_NORMAL = "normal";
        public const string NUMBERFORMAT_TIME = "time";
        public const string NUMBERFORMAT_PERCENT = "percent";
        public const string NUMBERFORMAT_PERHOUR = "perHour";
        public const string NUMBERFORMAT_TEXT = "text";
        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public BuildingUpgradeKey() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Only _init runs, leaving Name at its default of null.
        /// </summary>
        public BuildingUpgradeKey(JsonData jsonData){
            _init(jsonData);
        }
    
        public BuildingUpgradeKey(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string NumberFormat {get; private set;}

        public string Buffs {get; private set;}
        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            NumberFormat = ConvertUtils.GetDictStringNotNull("numberFormat", jsonData);
            Buffs = ConvertUtils.GetDictString("buffs", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
