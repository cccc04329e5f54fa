/*
 * Builds a land record from the main LitJson data only: _init reads Id, Opening, AllowBuildings,
 * Priority, the float coordinates X, Y and Z, and Assets, and _initI18n is empty. Because nothing
 * is localized, both data-taking constructors give the same result, and private setters keep the
 * values fixed afterwards.
 */
using LitJson;

namespace config{
    public sealed class Land : BaseConfig{
        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public Land() {
            _init(null);
            _initI18n(null);
        }

        public Land(JsonData jsonData){
            _init(jsonData);
        }
    
        public Land(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public int Opening {get; private set;}

        /// <summary>
        /// Held as a single string; nothing in this class parses it into separate entries.
        /// </summary>
        public string AllowBuildings {get; private set;}

        public int Priority {get; private set;}

        /// <summary>
        /// X, Y and Z are three separate floats rather than one vector type, each read from its own
        /// key.
        /// </summary>
        public float X {get; private set;}

        public float Y {get; private set;}

        public float Z {get; private set;}

        public string Assets {get; private set;}

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Opening = ConvertUtils.GetDictIntNotNull("opening", jsonData);
            AllowBuildings = ConvertUtils.GetDictString("allowBuildings", jsonData);
            Priority = ConvertUtils.GetDictIntNotNull("priority", jsonData);
            X = ConvertUtils.GetDictFloatNotNull("x", jsonData);
            Y = ConvertUtils.GetDictFloatNotNull("y", jsonData);
            Z = ConvertUtils.GetDictFloatNotNull("z", jsonData);
            Assets = ConvertUtils.GetDictString("assets", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
        }
    }
}
