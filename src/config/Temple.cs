/*
 * Holds one temple record: map coordinates, two area values, buff ids with their values, and a
 * prefab from the data object, plus the localized name.
 */
using LitJson;

namespace config {
    public sealed class Temple : BaseConfig {
        public Temple() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Name stays null.
        /// </summary>
        public Temple(JsonData jsonData) {
            _init(jsonData);
        }

        public Temple(JsonData jsonData, JsonData jsonDataI18n) {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public int ForbidArea { get; private set; }
        public int SpecialArea { get; private set; }
        public string Buffs { get; private set; }
        public string BuffValues { get; private set; }
        public string Prefab { get; private set; }

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // X and Y are stored as given, with no bounds check.
            X = ConvertUtils.GetDictIntNotNull("x", jsonData);
            Y = ConvertUtils.GetDictIntNotNull("y", jsonData);
            // ForbidArea and SpecialArea are stored as plain ints; this class does not interpret
            // them.
            ForbidArea = ConvertUtils.GetDictIntNotNull("forbidArea", jsonData);
            SpecialArea = ConvertUtils.GetDictIntNotNull("specialArea", jsonData);
            // Buffs and BuffValues are raw strings from the plain reader; nothing here checks that
            // they line up.
            Buffs = ConvertUtils.GetDictString("buffs", jsonData);
            BuffValues = ConvertUtils.GetDictString("buffValues", jsonData);
            // Prefab uses the NotNull reader, unlike the buff strings.
            Prefab = ConvertUtils.GetDictStringNotNull("prefab", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n) {
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
