/*
 * Builds a skill record from two LitJson sources: _init reads Id, Type, Buffs, the float
 * EffectValue and CastlePosition from the main data, and _initI18n reads Name and Description from
 * a localized object. Setters are private, so the record stays fixed after construction.
 */
using LitJson;

namespace config{
    public sealed class Skill : BaseConfig{
        #region Public Const String
        /// <summary>
        /// Named values for Type; _init stores the "type" string without checking it against these
        /// three.
        /// </summary>
        public const string TYPE_DEVELOP = "develop";

        public const string TYPE_ASSIST = "assist";

        public const string TYPE_MILITARY = "military";
        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public Skill() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Only _init runs, so Name and Description stay null.
        /// </summary>
        public Skill(JsonData jsonData){
            _init(jsonData);
        }
    
        public Skill(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string Type {get; private set;}

        public string Buffs {get; private set;}

        public float EffectValue { get; private set; }

        /// <summary>
        /// A string, not a config.CastlePosition object; it shares that class's name, so inside
        /// Skill the bare name means this property.
        /// </summary>
        public string CastlePosition { get; private set; }

        public string Description {get; private set;}

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
            Buffs = ConvertUtils.GetDictStringNotNull("buffs", jsonData);
            EffectValue = ConvertUtils.GetDictFloatNotNull("effectValue", jsonData);
            CastlePosition = ConvertUtils.GetDictString("castlePosition", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictString("description", jsonDataI18n);
        }
    }
}
