/*
 * Describes one resource. _init reads the id and a float exchange rate from the main LitJson data,
 * and _initI18n reads the localized name and a tip description from the i18n data. Exchange is
 * read with the float NotNull helper, the only non-string field here.
 */
using UnityEngine;

namespace config
{ 
	// 对应 Resource.json
	public sealed class Resource : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Resource()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Resource(LitJson.JsonData jsonData)
        {
            // Name and TipDescription stay null here, while Exchange is still filled.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Resource(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		// id
		public string Id { get; private set; }

		// i18n 资源名
		public string Name { get; private set; }

		// 兑换率
		public float Exchange { get; private set; }

		// i18n 提示说明
		public string TipDescription { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Exchange = ConvertUtils.GetDictFloatNotNull("exchange", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
			// TipDescription uses the plain GetDictString while Name uses the NotNull variant, so
			// the tip text is the one treated as optional.
			TipDescription = ConvertUtils.GetDictString("tipDescription", jsonDataI18n);
        }
    }
}
