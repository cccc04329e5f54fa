/*
 * Builds a technology record: _init reads Id, Buff, Icon and IconLabel from the main LitJson data,
 * and _initI18n reads Name and Description from a localized object. Only Id and Name use the
 * NotNull variants of ConvertUtils; the rest use GetDictString. Setters are private, so nothing
 * changes after construction.
 */
using LitJson;

namespace config{
    public sealed class Technology : BaseConfig{
        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public Technology() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, leaving Name and Description null.
        /// </summary>
        public Technology(JsonData jsonData){
            _init(jsonData);
        }
    
        public Technology(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Name {get; private set;}

        /// <summary>
        /// Singular here, while Skill holds a Buffs string; both are plain strings.
        /// </summary>
        public string Buff {get; private set;}

        public string Icon {get; private set;}

        public string IconLabel {get; private set;}

        public string Description {get; private set;}

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Buff = ConvertUtils.GetDictString("buff", jsonData);
            Icon = ConvertUtils.GetDictString("icon", jsonData);
            IconLabel = ConvertUtils.GetDictString("iconLabel", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictString("description", jsonDataI18n);
        }
    }
}
