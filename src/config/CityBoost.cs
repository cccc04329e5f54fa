using LitJson;

namespace config
{
    /// <summary>
    /// 主城加成表
    /// </summary>
    public sealed class CityBoost : BaseConfig
    {
        /// <summary>
        /// The one-row constructor leaves Title and Description null.
        /// </summary>
        public CityBoost() { _init(null); _initI18n(null); }
        public CityBoost(JsonData jsonData) { _init(jsonData); }
        public CityBoost(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// 是否有BuffShow  0：否  1：是
        /// </summary>
        public int IsBuff { get; private set; }

        /// <summary>
        /// BuffShow
        /// </summary>
        public string Buff { get; private set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { get; private set; }

        /// <summary>
        /// Icon is optional and read with the nullable getter; IsBuff is 0 or 1 and says whether
        /// Buff applies.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            IsBuff = ConvertUtils.GetDictIntNotNull("isBuff", jsonData);
            Buff = ConvertUtils.GetDictStringNotNull("buff", jsonData);
            Icon = ConvertUtils.GetDictString("icon", jsonData);
		}

        /// <summary>
        /// Both texts use the nullable getter, so a translation row may leave either one out.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
            Title = ConvertUtils.GetDictString("title", jsonDataI18n);
            Description = ConvertUtils.GetDictString("description", jsonDataI18n);
		}
    }
}
