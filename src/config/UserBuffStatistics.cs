/*
 * Holds one castle window bonus row: an IsBuff flag and a buff key from the main LitJson row, and
 * a Title from the i18n row, all read once through ConvertUtils NotNull helpers.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 城堡windows显示加成
    /// </summary>
    public sealed class UserBuffStatistics : BaseConfig
    {
        public UserBuffStatistics() { _init(null); _initI18n(null); }
        public UserBuffStatistics(JsonData jsonData) { _init(jsonData); }
        public UserBuffStatistics(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 是否有BuffShow  0：否  1：是
        /// </summary>
        public int IsBuff { get; private set; }

        /// <summary>
        /// BuffShow
        /// </summary>
        public string Buff { get; private set; }

        private void _init(JsonData jsonData)
        {
            // IsBuff is documented as 0 for no and 1 for yes, but any int in the data is stored
            // unchanged.
            IsBuff = ConvertUtils.GetDictIntNotNull("isBuff", jsonData);
			Buff = ConvertUtils.GetDictStringNotNull("buff", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
            Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
		}
    }
}
