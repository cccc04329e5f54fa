/*
 * Builds a hero record from two LitJson sources: _init reads Id, Quality, QualityUpgradeNum,
 * Speciality, SkillId and UnlockSkillIds from the main data, and _initI18n reads Name and
 * FragmentName from a localized object. Quality and Speciality are plain strings, and the
 * constants below give names to their values. Private setters keep every property as the
 * constructor left it.
 */
using LitJson;

namespace config{
    public sealed class Hero : BaseConfig{
        #region Public Const String
        /// <summary>
        /// Named values for Quality; _init stores the "quality" string without checking it against
        /// these five.
        /// </summary>
        public const string QUALITY_WHITE = "white";

        public const string QUALITY_GREEN = "green";

        public const string QUALITY_BLUE = "blue";

        public const string QUALITY_PURPLE = "purple";

        public const string QUALITY_GOLD = "gold";

        /// <summary>
        /// Named values for Speciality, likewise not checked when the data is read.
        /// </summary>
        public const string SPECIALITY_DEVELOP = "develop";

        public const string SPECIALITY_ASSIST = "assist";

        public const string SPECIALITY_MILITARY = "military";
        #endregion

        #region Public Const Int

        #endregion

        #region Public Const Float

        #endregion

        #region Public --
        public Hero() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, so Name and FragmentName stay null.
        /// </summary>
        public Hero(JsonData jsonData){
            _init(jsonData);
        }
    
        public Hero(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        #endregion

        #region Public Property

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string Quality {get; private set;}

        public int QualityUpgradeNum { get; private set; }

        public string Speciality { get; private set; }

        public string SkillId { get; private set; }

        /// <summary>
        /// Kept as one string even though the name is plural; nothing in this class splits it into
        /// separate ids.
        /// </summary>
        public string UnlockSkillIds { get; private set; }

        public string FragmentName { get; private set; }

        #endregion

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Quality = ConvertUtils.GetDictStringNotNull("quality", jsonData);
            QualityUpgradeNum = ConvertUtils.GetDictIntNotNull("qualityUpgradeNum", jsonData);
            Speciality = ConvertUtils.GetDictStringNotNull("speciality", jsonData);
            SkillId = ConvertUtils.GetDictStringNotNull("skillId", jsonData);
            UnlockSkillIds = ConvertUtils.GetDictStringNotNull("unlockSkillIds", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            FragmentName = ConvertUtils.GetDictStringNotNull("fragmentName", jsonDataI18n);
        }
    }
}
