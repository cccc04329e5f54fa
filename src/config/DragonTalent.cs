/*
 * Holds one dragon talent record: the troop type it affects and its rate from the data object,
 * plus the localized name and description.
 */
using LitJson;

namespace config {
    public sealed class DragonTalent : BaseConfig {
        // 加成兵类型
        public const string EFFECTSOLDIER_INFANTRY = "infantry";
        public const string EFFECTSOLDIER_MASTER = "master";
        public const string EFFECTSOLDIER_CAVALRY = "cavalry";
        public const string EFFECTSOLDIER_SIEGE = "siege";

        public DragonTalent() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name and Description stay null.
        /// </summary>
        public DragonTalent(JsonData jsonData) {
            _init(jsonData);
        }

        public DragonTalent(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string EffectSoldier { get; private set; }
        public float? ApRate { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // EffectSoldier uses the plain reader, and ApRate is a float? from GetDictFloat, so
            // check ApRate.HasValue before using it in arithmetic.
            EffectSoldier = ConvertUtils.GetDictString("effectSoldier", jsonData);
            ApRate = ConvertUtils.GetDictFloat("apRate", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
