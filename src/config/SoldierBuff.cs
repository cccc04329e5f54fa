/*
 * Builds a soldier-buff record with Id, RecruitSpeedRate and HealResourceReduce, all read from the
 * main LitJson data; _initI18n is empty.
 */
using LitJson;

namespace config{
    public sealed class SoldierBuff : BaseConfig{
        #region Public --
        public SoldierBuff() {
            _init(null);
            _initI18n(null);
        }

        public SoldierBuff(JsonData jsonData){
            _init(jsonData);
        }
    
        public SoldierBuff(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        /// <summary>
        /// A string, not a number, despite the rate in its name; nothing here converts it.
        /// </summary>
        public string RecruitSpeedRate {get; private set;}

        public string HealResourceReduce {get; private set;}
        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Both buff fields use GetDictString, unlike Id, which uses the NotNull variant.
            RecruitSpeedRate = ConvertUtils.GetDictString("recruitSpeedRate", jsonData);
            HealResourceReduce = ConvertUtils.GetDictString("healResourceReduce", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
        }
    }
}
