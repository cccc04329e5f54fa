/*
 * Describes one supported language. _init reads the id, name, sort order, default flag, Unity
 * language code and translation code, all from the main LitJson data. Unlike the other config
 * types here, Name comes from the main data, not the i18n object. _initI18n is empty, so all
 * constructors fill the same fields.
 */
using UnityEngine;

namespace config
{ 
	// 对应 SystemLanguage.json
	public sealed class SystemLanguage : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public SystemLanguage()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public SystemLanguage(LitJson.JsonData jsonData)
        {
            // This constructor gives a full object because nothing is localized.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public SystemLanguage(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		// 语系id
		public string Id { get; private set; }

		// i18n 语系名称
		public string Name { get; private set; }

		// 排序
		public int OrderNum { get; private set; }

		// 是否默认
		public int IsDefault { get; private set; }

		// unity语言代码
		public int UnityCode { get; private set; }

		// 翻译接口代码
		public string TranslateCode { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Name = ConvertUtils.GetDictStringNotNull("name", jsonData);
			OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
			IsDefault = ConvertUtils.GetDictIntNotNull("isDefault", jsonData);
			// UnityCode is stored as an int. Inside namespace config, the name SystemLanguage
			// resolves to this class rather than UnityEngine.SystemLanguage, so any conversion to
			// Unity's enum must spell out the UnityEngine prefix.
			UnityCode = ConvertUtils.GetDictIntNotNull("unityCode", jsonData);
			TranslateCode = ConvertUtils.GetDictStringNotNull("translateCode", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
        }
    }
}
