/*
 * Holds one base statistic row: a Type documented as TYPE_VALUE or TYPE_PERCENT and a statistic id
 * from the main LitJson row, plus a Title from the i18n row.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 基本数据加成ID
    /// </summary>
    public sealed class UserDataStatistics : BaseConfig
    {
        public UserDataStatistics() { _init(null); _initI18n(null); }
        public UserDataStatistics(JsonData jsonData) { _init(jsonData); }
        public UserDataStatistics(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        #region 数据类型 TYPE
        /// <summary>
        /// Type is stored as read, so comparing it with these constants is left to callers.
        /// </summary>
        public const string TYPE_VALUE = "value";

        public const string TYPE_PERCENT = "percent";
        #endregion

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 数据类型
        /// One of TYPE_XXX
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// 属性ID
        /// </summary>
        public string StatisticsId { get; private set; }

        private void _init(JsonData jsonData)
        {
            Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
            StatisticsId = ConvertUtils.GetDictStringNotNull("statisticsId", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
            // Skipped by the one-argument constructor, leaving Title null.
            Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
		}
    }
}
