/*
 * Holds one notification entry. _init reads the id and a required settings string from the main
 * LitJson data, and _initI18n reads the localized content from the i18n data. Settings is kept as
 * one raw string; nothing here splits it into the id, sound and repeat parts its comment names.
 */
using UnityEngine;

namespace config
{ 
	// 对应 Notification.json
	public sealed class Notification : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Notification()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Notification(LitJson.JsonData jsonData)
        {
            // Content stays null because only _init runs.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Notification(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// i18n 内容
		public string Content { get; private set; }

		// id:sound:repeat 外部广播
		public string Settings { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Settings = ConvertUtils.GetDictStringNotNull("settings", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Content = ConvertUtils.GetDictStringNotNull("content", jsonDataI18n);
        }
    }
}
