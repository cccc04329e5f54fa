/*
 * Represents one notification setting. _init reads the id, type and sort order from the main
 * LitJson data, and _initI18n reads the localized name. Type is a required string with no
 * constants defined for it in this class. The constructors decide which of the two readers run.
 */
using UnityEngine;

namespace config
{ 
	// 对应 NotificationSettings.json
	public sealed class NotificationSettings : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public NotificationSettings()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public NotificationSettings(LitJson.JsonData jsonData)
        {
            // Name is left null when no i18n data is given.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public NotificationSettings(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// i18n 
		public string Name { get; private set; }

		public string Type { get; private set; }

		// 排序
		public int OrderNum { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
			// Nothing here sorts by OrderNum; it is only stored.
			OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
