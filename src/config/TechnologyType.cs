/*
 * Builds a technology-type record: _init reads Id and the ints UnlockLevel and OrderNum from the
 * main LitJson data, and _initI18n reads the localized Name. Private setters keep each value as
 * the constructor set it.
 */
using LitJson;

namespace config{
    public sealed class TechnologyType : BaseConfig{
        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public TechnologyType() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Only _init runs, so Name stays null.
        /// </summary>
        public TechnologyType(JsonData jsonData){
            _init(jsonData);
        }
    
        public TechnologyType(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Name {get; private set;}

        public int UnlockLevel {get; private set;}

        /// <summary>
        /// Plain ints, so neither UnlockLevel nor OrderNum can hold null; this class does no
        /// sorting by OrderNum itself.
        /// </summary>
        public int OrderNum {get; private set;}

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            UnlockLevel = ConvertUtils.GetDictIntNotNull("unlockLevel", jsonData);
            OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
