/*
 * Builds one purchase group record. _init reads the id, countdown, sort order, icon, UI code,
 * castle level, alignment and the IsNoEnd flag from the main LitJson data. _initI18n reads the
 * localized title and description. The ALIGN_ constants list the values named for the required
 * Align string. Countdown is the only Nullable<int> field, so a group can carry no countdown
 * rather than a zero one.
 */
using UnityEngine;
using System;

namespace config
{ 
	// 对应 PurchaseGroup.json
	public sealed class PurchaseGroup : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public PurchaseGroup()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public PurchaseGroup(LitJson.JsonData jsonData)
        {
            // Title and Description stay null with this constructor.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public PurchaseGroup(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }

		public const string ALIGN_LEFT = "left"; // 向左
		public const string ALIGN_CENTER = "center"; // 中间
		public const string ALIGN_RIGHT = "right"; // 右


		public string Id { get; private set; }

		// i18n 标题
		public string Title { get; private set; }

		// i18n 描述
		public string Description { get; private set; }

		// 购买时效（分钟）
		public Nullable<int> Countdown { get; private set; }

		// 排序
		public int OrderNum { get; private set; }

		// 图标
		public string Icon { get; private set; }

		// 对应通用UI代号
		public string Ui { get; private set; }

		// 配置中使用的城堡等级
		public int RequireCastleLevel { get; private set; }

		// 优惠包对齐方式
		public string Align { get; private set; }

		// 是否永久优惠包
		public int IsNoEnd { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// Countdown goes into a Nullable<int>; check HasValue before treating it as minutes.
			Countdown = ConvertUtils.GetDictInt("countdown", jsonData);
			OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
			Icon = ConvertUtils.GetDictString("icon", jsonData);
			Ui = ConvertUtils.GetDictString("ui", jsonData);
			RequireCastleLevel = ConvertUtils.GetDictIntNotNull("requireCastleLevel", jsonData);
			// Align is required, but nothing here checks it against the ALIGN_ constants, so an
			// unlisted value is stored as is.
			Align = ConvertUtils.GetDictStringNotNull("align", jsonData);
			IsNoEnd = ConvertUtils.GetDictIntNotNull("isNoEnd", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
			Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
