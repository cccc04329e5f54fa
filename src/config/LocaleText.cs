/*
 * Wraps one localized text entry. _init takes the id from the main LitJson object, and _initI18n
 * takes the text from a separate i18n object. The three constructors differ only in which of these
 * run and what they are given, and the private setters leave those two methods as the only
 * writers.
 */
using UnityEngine;

namespace config
{ 
	// 对应 LocaleText.json
	public sealed class LocaleText : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public LocaleText()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public LocaleText(LitJson.JsonData jsonData)
        {
            // Text is left null because the i18n reader is skipped.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public LocaleText(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// i18n 文本
		public string Text { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Text = ConvertUtils.GetDictStringNotNull("text", jsonDataI18n);
        }
    }
}
