/*
 * Builds a counter record holding an Id and one nullable float for each of Infantry, Cavalry,
 * Master, Siege and Wall, all read from the main LitJson data; _initI18n is empty.
 */
using LitJson;

namespace config{
    public sealed class SoldierCounters : BaseConfig{
        #region Public --
        public SoldierCounters() {
            _init(null);
            _initI18n(null);
        }

        public SoldierCounters(JsonData jsonData){
            _init(jsonData);
        }
    
        public SoldierCounters(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        /// <summary>
        /// Nullable floats, so a counter can be null as well as a number; reading .Value on a null
        /// one throws, so callers need to handle that case.
        /// </summary>
        public float? Infantry { get; private set; }

        public float? Cavalry { get; private set; }

        public float? Master { get; private set; }

        public float? Siege { get; private set; }

        public float? Wall { get; private set; }

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Uses GetDictFloat, not the NotNull variant, matching the nullable property type.
            Infantry = ConvertUtils.GetDictFloat("infantry", jsonData);
            Cavalry = ConvertUtils.GetDictFloat("cavalry", jsonData);
            Master = ConvertUtils.GetDictFloat("master", jsonData);
            Siege = ConvertUtils.GetDictFloat("siege", jsonData);
            Wall = ConvertUtils.GetDictFloat("wall", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
        }
    }
}
