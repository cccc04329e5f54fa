/*
 * Builds a castle-position record: _init reads Id, Type, HeroAddOnRate, Buffs and OrderNum from
 * the main LitJson data, and _initI18n reads Name and Description from a localized object. The two
 * methods set separate properties, and private setters keep every value fixed after a constructor
 * finishes.
 */
using LitJson;

namespace config{
    public sealed class CastlePosition : BaseConfig{
        #region Public Const String

        /// <summary>
        /// Named values for Type; _init copies the "type" string without comparing it to these
        /// constants, so any other value is kept as is.
        /// </summary>
        public const string TYPE_DEVELOP = "develop";

        public const string TYPE_ASSIST = "assist";

        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public CastlePosition() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, so Name and Description stay null.
        /// </summary>
        public CastlePosition(JsonData jsonData){
            _init(jsonData);
        }
    
        public CastlePosition(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string Type {get; private set;}

        public float HeroAddOnRate {get; private set;}

        public string Buffs {get; private set;}

        public string Description {get; private set;}

        public int OrderNum {get; private set;}
        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
            HeroAddOnRate = ConvertUtils.GetDictFloatNotNull("heroAddOnRate", jsonData);
            Buffs = ConvertUtils.GetDictStringNotNull("buffs", jsonData);
            OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            // Read with GetDictString rather than the NotNull variant used for Name.
            Description = ConvertUtils.GetDictString("description", jsonDataI18n);
        }
    }
}
