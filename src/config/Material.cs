/*
 * Holds one material record: quality, next material, combine count and icon from the data object,
 * plus the localized name and description.
 */
using LitJson;

namespace config {
    public sealed class Material : BaseConfig {

        /// <summary>
        /// Known Quality strings, the same set Armor and UnionGift declare; they are not checked
        /// against loaded data.
        /// </summary>
        public const string QUALITY_WHITE = "white";
        public const string QUALITY_GREEN = "green";
        public const string QUALITY_BLUE = "blue";
        public const string QUALITY_PURPLE = "purple";
        public const string QUALITY_GOLD = "gold";

        public Material() {
            _init(null);
            _initI18n(null);
        }
        
        /// <summary>
        /// Name and Description stay null.
        /// </summary>
        public Material(JsonData jsonData) {
            _init(jsonData);
        }
        
        public Material(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        
        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string Quality { get; private set; }
        public string NextMaterial { get; private set; }
        public int? CombineNum { get; private set; }
        public string Icon { get; private set; }
        
        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Quality = ConvertUtils.GetDictStringNotNull("quality", jsonData);
            // NextMaterial and Icon use the plain reader.
            NextMaterial = ConvertUtils.GetDictString("nextMaterial", jsonData);
            // CombineNum is an int? from GetDictInt, so check HasValue before dividing by it or
            // comparing counts.
            CombineNum = ConvertUtils.GetDictInt("combineNum", jsonData);
            Icon = ConvertUtils.GetDictString("icon", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
