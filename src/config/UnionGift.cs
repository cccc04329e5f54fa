/*
 * Holds one union gift record: quality, key energy, gift experience, award pack and icon label
 * from the data object, plus the localized name.
 */
using LitJson;

namespace config {
    public sealed class UnionGift : BaseConfig {
        // 品质
        public const string QUALITY_WHITE = "white";
        public const string QUALITY_GREEN = "green";
        public const string QUALITY_BLUE = "blue";
        public const string QUALITY_PURPLE = "purple";
        public const string QUALITY_GOLD = "gold";

        public UnionGift() {
            _init(null);
            _initI18n(null);
        }
        
        /// <summary>
        /// Name stays null.
        /// </summary>
        public UnionGift(JsonData jsonData) {
            _init(jsonData);
        }
        
        public UnionGift(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }
        
        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Quality { get; private set; }
        public int KeyEnergy { get; private set; }
        public int GiftExp { get; private set; }
        public string AwardPack{ get; private set; }
        public string IconLabel{ get; private set; }
        
        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Quality = ConvertUtils.GetDictStringNotNull("quality", jsonData);
            // KeyEnergy and GiftExp are plain ints stored as given, with no range check.
            KeyEnergy = ConvertUtils.GetDictIntNotNull("keyEnergy", jsonData);
            GiftExp = ConvertUtils.GetDictIntNotNull("giftExp", jsonData);
            // AwardPack is kept as a raw string id; this class does not resolve it.
            AwardPack = ConvertUtils.GetDictStringNotNull("awardPack", jsonData);
            // IconLabel is the only field here read with the plain reader.
            IconLabel = ConvertUtils.GetDictString("iconLabel", jsonData);
        }
        
        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
