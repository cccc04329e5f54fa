/*
 * Builds one armor record from JSON. The data object supplies id, quality, slot position, user
 * level limit, forge and suit links, gem position, time and icon through ConvertUtils. The
 * optional localized object supplies the display name. All properties have private setters and are
 * written only by the two loaders the constructors call, so a record does not change after
 * construction.
 */
using LitJson;

namespace config {
    public sealed class Armor : BaseConfig {

        // 品质
        public const string QUALITY_WHITE = "white";
        public const string QUALITY_GREEN = "green";
        public const string QUALITY_BLUE = "blue";
        public const string QUALITY_PURPLE = "purple";
        public const string QUALITY_GOLD = "gold";

        // 甲款位置
        public const string POSITION_WEAPON = "weapon";
        public const string POSITION_HELMET= "helmet";
        public const string POSITION_CLOTHES = "clothes";
        public const string POSITION_BOOTS = "boots";
        public const string POSITION_ACCESSORY = "accessory";
        public const string POSITION_TROUSERS = "trousers";

        /// <summary>
        /// Passes null to both loaders, so every property is whatever ConvertUtils returns for a
        /// null object.
        /// </summary>
        public Armor() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Calls only _init, so Name is never assigned and stays null.
        /// </summary>
        public Armor(JsonData jsonData) {
            _init(jsonData);
        }

        /// <summary>
        /// The two loaders write disjoint properties, so calling _init before _initI18n does not
        /// change the result.
        /// </summary>
        public Armor(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Quality { get; private set; }
        public string Position { get; private set; }
        public int UserLevelLimit { get; private set; }
        public string ForgeArmor { get; private set; }
        public string SuitId { get; private set; }
        public int GemPosition { get; private set; }
        public int Time { get; private set; }
        public string Icon { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Quality = ConvertUtils.GetDictStringNotNull("quality", jsonData);
            Position = ConvertUtils.GetDictStringNotNull("position", jsonData);
            UserLevelLimit = ConvertUtils.GetDictIntNotNull("userLevelLimit", jsonData);
            // ForgeArmor, SuitId and Icon use the plain string reader, not the NotNull reader used
            // for the other strings here.
            ForgeArmor = ConvertUtils.GetDictString("forgeArmor", jsonData);
            SuitId = ConvertUtils.GetDictString("suitId", jsonData);
            GemPosition = ConvertUtils.GetDictIntNotNull("gemPosition", jsonData);
            Time = ConvertUtils.GetDictIntNotNull("time", jsonData);
            Icon = ConvertUtils.GetDictString("icon", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
