/*
 * Holds one wheel slot: a thing id and count, a once-only flag, an int probability and a position.
 * All are read once from a LitJson row via ConvertUtils, and the i18n step sets nothing.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// The class is sealed with private setters, so values set by the constructor do not change
    /// afterwards.
    /// </summary>
    public sealed class Wheel : BaseConfig
    {
        public Wheel() { _init(null); _initI18n(null); }
        public Wheel(JsonData jsonData) { _init(jsonData); }
        public Wheel(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// thing表Id
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Number { get; private set; }

        /// <summary>
        /// 仅一次(1-是,0-否)
        /// </summary>
        public int OnlyOnce { get; private set; }

        /// <summary>
        /// 机率
        /// </summary>
        public int Probability { get; private set; }

        /// <summary>
        /// 位置
        /// </summary>
        public int Position { get; private set; }

        private void _init(JsonData jsonData)
        {
            ThingId = ConvertUtils.GetDictStringNotNull("thingId", jsonData);
            Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
            // OnlyOnce is documented as 1 for yes and 0 for no. It is kept as an int, so any other
            // value is also stored unchanged.
            OnlyOnce = ConvertUtils.GetDictIntNotNull("onlyOnce", jsonData);
            Probability = ConvertUtils.GetDictIntNotNull("probability", jsonData);
            Position = ConvertUtils.GetDictIntNotNull("position", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
