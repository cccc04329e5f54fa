/*
 * Builds an appearance record from LitJson data: _init looks up the "id" and "price" keys through
 * ConvertUtils and stores them in Id and Price, whose private setters fix them once construction
 * ends. _initI18n is empty, so every constructor sets the same fields.
 */
using LitJson;

namespace config{
    public sealed class Appearance : BaseConfig{
        #region Public Const String

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        /// <summary>
        /// Passes null as both sources, so every value here depends on how ConvertUtils treats a
        /// null JsonData.
        /// </summary>
        public Appearance() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Leaves out _initI18n; with nothing localized, the result matches the two-argument form.
        /// </summary>
        public Appearance(JsonData jsonData){
            _init(jsonData);
        }
    
        public Appearance(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id { get; private set; }

        public float Price { get; private set; }

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Price = ConvertUtils.GetDictFloatNotNull("price", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
        }
    }
}
