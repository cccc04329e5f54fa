/*
 * Holds a single float effect value for one talent upgrade row, read once from LitJson data; the
 * i18n step sets nothing.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 天赋研究表
    /// </summary>
    public sealed class TalentUpgrade : BaseConfig
    {
        public TalentUpgrade() { _init(null); _initI18n(null); }
        public TalentUpgrade(JsonData jsonData) { _init(jsonData); }
        public TalentUpgrade(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 效果值
        /// </summary>
        public float EffectValue { get; private set; }

        private void _init(JsonData jsonData)
        {
            // Float storage lets the data carry fractional effects, such as 1.5, without
            // truncation to an int.
            EffectValue = ConvertUtils.GetDictFloatNotNull("effectValue", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
