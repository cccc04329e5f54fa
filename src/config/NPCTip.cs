/*
 * Maps one NPC tip record. _init reads the id and the IsNormalTip integer flag from the main
 * LitJson data, and _initI18n reads the localized title and tip text from the i18n data. The
 * constructors differ only in which readers run.
 */
using UnityEngine;

namespace config
{ 
	// 对应 NPCTip.json
	public sealed class NPCTip : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public NPCTip()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public NPCTip(LitJson.JsonData jsonData)
        {
            // Title and TipText stay null with this constructor.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public NPCTip(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// i18n 标题
		public string Title { get; private set; }

		// i18n 文本
		public string TipText { get; private set; }

		// npc说明
		public int IsNormalTip { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// IsNormalTip is an int read with the NotNull helper, so it is tested by numeric value
			// rather than as a bool.
			IsNormalTip = ConvertUtils.GetDictIntNotNull("isNormalTip", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
			TipText = ConvertUtils.GetDictStringNotNull("tipText", jsonDataI18n);
        }
    }
}
