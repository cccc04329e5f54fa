/*
 * Holds one menu entry. The id and the IsTiming integer flag come from the main LitJson data
 * through _init, and the localized name comes from the i18n data through _initI18n. Which of the
 * two readers runs depends on the constructor used.
 */
using UnityEngine;

namespace config
{ 
	// 对应 Menu.json
	public sealed class Menu : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Menu()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Menu(LitJson.JsonData jsonData)
        {
            // Name remains null since _initI18n is not called.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Menu(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// i18n 名称
		public string Name { get; private set; }

		// 是否自动开启
		public int IsTiming { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// IsTiming is stored as an int flag, not a bool, so callers compare it to a number.
			IsTiming = ConvertUtils.GetDictIntNotNull("isTiming", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
