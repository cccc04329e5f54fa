/*
 * Holds one technology line row whose only value, TechIds, is read as a raw string from a LitJson
 * row via ConvertUtils.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 科技线配置表
    /// </summary>
    public sealed class TechnologyLine : BaseConfig
    {
        public TechnologyLine() { _init(null); _initI18n(null); }
        public TechnologyLine(JsonData jsonData) { _init(jsonData); }
        public TechnologyLine(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }
        
        /// <summary>
        ///  下一个需要升级tech的Id
        /// </summary>
        public string TechIds { get; private set; }

        private void _init(JsonData jsonData)
        {
            // Stored unparsed; turning it into individual tech ids is left to the code that reads
            // it.
            TechIds = ConvertUtils.GetDictStringNotNull("techIds", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
