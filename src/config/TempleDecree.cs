/*
 * Holds one temple decree: a buff with a nullable value, duration and cooldown, and a diamond cost
 * from the data object, plus the localized name and description.
 */
using LitJson;

namespace config {
    public sealed class TempleDecree : BaseConfig {

        public TempleDecree() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name and Description stay null.
        /// </summary>
        public TempleDecree(JsonData jsonData) {
            _init(jsonData);
        }

        public TempleDecree(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string Buff { get; private set; }
        public float? BuffValue { get; private set; }
        public int? LastTime { get; private set; }
        public int? CoolDown { get; private set; }
        public int NeedDiamond { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Buff uses the plain reader.
            Buff = ConvertUtils.GetDictString("buff", jsonData);
            // BuffValue, LastTime and CoolDown are nullable, so a caller must check HasValue on
            // each before using it.
            BuffValue = ConvertUtils.GetDictFloat("buffValue", jsonData);
            LastTime = ConvertUtils.GetDictInt("lastTime", jsonData);
            CoolDown = ConvertUtils.GetDictInt("coolDown", jsonData);
            // NeedDiamond is a plain int stored without a sign check.
            NeedDiamond = ConvertUtils.GetDictIntNotNull("needDiamond", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
