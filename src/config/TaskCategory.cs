/*
 * Holds one task category. _init reads the id and an icon from the main LitJson data, and
 * _initI18n reads the localized title and text. The constructors differ only in which readers run.
 */
using UnityEngine;

namespace config
{ 
	// 对应 TaskCategory.json
	public sealed class TaskCategory : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public TaskCategory()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public TaskCategory(LitJson.JsonData jsonData)
        {
            // Title and Text stay null here.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public TaskCategory(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// i18n 标题
		public string Title { get; private set; }

		// i18n 文本
		public string Text { get; private set; }

		// 图标
		public string Icon { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Icon = ConvertUtils.GetDictString("icon", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
			// Text uses the plain GetDictString while Title uses the NotNull variant, so only the
			// title is treated as required.
			Text = ConvertUtils.GetDictString("text", jsonDataI18n);
        }
    }
}
