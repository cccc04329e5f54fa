/*
 * Describes one notification type. _init reads the id and sort order from the main LitJson data,
 * and _initI18n reads Name from the i18n data, even though Name lacks the i18n comment other
 * localized fields carry. The constructors choose which readers run.
 */
using UnityEngine;

namespace config
{ 
	// 对应 NotificationType.json
	public sealed class NotificationType : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public NotificationType()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public NotificationType(LitJson.JsonData jsonData)
        {
            // Name stays null since the i18n reader is skipped.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public NotificationType(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		public string Name { get; private set; }

		// 排序
		public int OrderNum { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
