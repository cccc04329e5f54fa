/*
 * Holds one talent line row whose only value, TalentIds, is read as a raw string from a LitJson
 * row via ConvertUtils.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 天赋研究表
    /// </summary>
    public sealed class TalentLine : BaseConfig
    {
        public TalentLine() { _init(null); _initI18n(null); }
        public TalentLine(JsonData jsonData) { _init(jsonData); }
        public TalentLine(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 下一个需要升级talent的Id
        /// </summary>
        public string TalentIds { get; private set; }

        private void _init(JsonData jsonData)
        {
            // Stored unparsed; any splitting into separate ids happens outside this class.
            TalentIds = ConvertUtils.GetDictStringNotNull("talentIds", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
