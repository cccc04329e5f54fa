/*
 * Holds one system mail template. _init reads only the id from the main LitJson data, and
 * _initI18n reads the localized title and content. Both localized fields use the plain
 * GetDictString, not the NotNull variant used for the id.
 */
using UnityEngine;

namespace config
{ 
	// 对应 SystemMail.json
	public sealed class SystemMail : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public SystemMail()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public SystemMail(LitJson.JsonData jsonData)
        {
            // Title and Content stay null with this constructor.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public SystemMail(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// i18n 标题
		public string Title { get; private set; }

		// i18n 内容
		public string Content { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			// Neither text is read as required, so mail code should allow for the helper's result
			// on an absent title or body.
			Title = ConvertUtils.GetDictString("title", jsonDataI18n);
			Content = ConvertUtils.GetDictString("content", jsonDataI18n);
        }
    }
}
