/*
 * Holds one dragon aura record: type, buff ids and nullable duration and cooldown from the data
 * object, plus the localized name and description.
 */
using LitJson;

namespace config {
    public sealed class DragonAura : BaseConfig {
        /// <summary>
        /// Known strings for Type; the loader stores any string without checking it against them.
        /// </summary>
        public const string TYPE_ACTIVE = "active";
        public const string TYPE_PASSIVE = "passive";

        public DragonAura() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name and Description stay null.
        /// </summary>
        public DragonAura(JsonData jsonData) {
            _init(jsonData);
        }

        public DragonAura(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public string Buffs { get; private set; }
        public int? ActiveLastTime { get; private set; }
        public int? ActiveCoolDown { get; private set; }
        public string Description { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
            Buffs = ConvertUtils.GetDictString("buffs", jsonData);
            // ActiveLastTime and ActiveCoolDown are int?, so a caller must check HasValue before
            // using either one in arithmetic.
            ActiveLastTime = ConvertUtils.GetDictInt("activeLastTime", jsonData);
            ActiveCoolDown = ConvertUtils.GetDictInt("activeCoolDown", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            // Description uses the plain reader, unlike Name.
            Description = ConvertUtils.GetDictString("description", jsonDataI18n);
        }
    }
}
