/*
 * Builds one goods record from two LitJson objects. _init fills the non-localized fields from the
 * main data: type, use types, effect values, icon and sort order. _initI18n fills the localized
 * name and description from the i18n data. Required fields go through the NotNull helpers into
 * plain int or string. Optional ones use GetDictString or GetDictInt, and the GetDictInt results
 * are typed Nullable<int>, so they can hold no value rather than zero.
 */
using UnityEngine;
using System;

namespace config
{ 
	// 对应 Goods.json
	public sealed class Goods : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Goods()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Goods(LitJson.JsonData jsonData)
        {
            // Only _init runs, so Name and Description stay null; code that displays them needs
            // the two-argument constructor.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Goods(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }

		/// <summary>
		/// TYPE_CHEST and DIRECTUSETYPE_CHEST share the string "chest", and TYPE_SPEEDUP and
		/// INDIRECTUSETYPE_SPEEDUP share "speedup". A string match alone does not tell which
		/// category a value belongs to; the property it was read from does.
		/// </summary>
		public const string TYPE_MILITARY = "military"; // 兵器
		public const string TYPE_CHEST = "chest"; // 宝箱
		public const string TYPE_RESOURCE = "resource"; // 资源
		public const string TYPE_SPEEDUP = "speedup"; // 加速道具
		public const string TYPE_SPECIAL = "special"; // 特殊道具

		public const string DIRECTUSETYPE_THING = "thing"; // 物品
		public const string DIRECTUSETYPE_BUFF = "buff"; // 状态
		public const string DIRECTUSETYPE_CHEST = "chest"; // 宝箱
		public const string DIRECTUSETYPE_OTHER = "other"; // 其他

		public const string INDIRECTUSETYPE_SPEEDUP = "speedup"; // 加速
		public const string INDIRECTUSETYPE_BUILDSPEEDUP = "buildSpeedup"; // 建筑加速
		public const string INDIRECTUSETYPE_TRAINSPEEDUP = "trainSpeedup"; // 征兵加速
		public const string INDIRECTUSETYPE_RESEARCHSPEEDUP = "researchSpeedup"; // 研究加速
		public const string INDIRECTUSETYPE_HEALSPEEDUP = "healSpeedup"; // 治疗加速
		public const string INDIRECTUSETYPE_TROOPSPEEDUP = "troopSpeedup";
		public const string INDIRECTUSETYPE_RALLYTROOPSPEEDUP = "rallyTroopSpeedup";
		public const string INDIRECTUSETYPE_DIGTREASURESPEEDUP = "digTreasureSpeedup"; // 挖矿加速
		public const string INDIRECTUSETYPE_PROTECT = "protect"; // 城墙
		public const string INDIRECTUSETYPE_ANTISCOUT = "antiScout"; // 侦查
		/// <summary>
		/// A case-insensitive Contains check for "suitMaterialChest" would also match
		/// "unSuitMaterialChest", so these two need exact comparison.
		/// </summary>
		public const string INDIRECTUSETYPE_UNSUITMATERIALCHEST = "unSuitMaterialChest"; // 精铁宝箱
		public const string INDIRECTUSETYPE_SUITMATERIALCHEST = "suitMaterialChest"; // 精铁宝箱
		public const string INDIRECTUSETYPE_GEMCHEST = "gemChest"; // 精金宝箱
		public const string INDIRECTUSETYPE_JEWELRYCHEST = "jewelryChest"; // 神器宝箱


		// 道具id
		public string Id { get; private set; }

		// i18n 名称
		public string Name { get; private set; }

		// 物品价值
		public int Worth { get; private set; }

		// 类型
		public string Type { get; private set; }

		// 直接使用类型
		public string DirectUseType { get; private set; }

		// 间接使用类型
		public string IndirectUseType { get; private set; }

		// i18n 说明
		public string Description { get; private set; }

		// 是否可批量使用
		public int BatchUse { get; private set; }

		// 参数
		public Nullable<int> EffectValue { get; private set; }

		// hash值
		public string EffectHash { get; private set; }

		// 生效时间
		public Nullable<int> EffectTime { get; private set; }

		// 物品图标
		public string Icon { get; private set; }

		// 物品图标标签
		public string IconLabel { get; private set; }

		// 排序
		public int OrderNum { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Worth = ConvertUtils.GetDictIntNotNull("worth", jsonData);
			Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
			// Unlike Type, the two use-type fields go through GetDictString rather than the
			// NotNull variant, so consumers should not assume a value is present.
			DirectUseType = ConvertUtils.GetDictString("directUseType", jsonData);
			IndirectUseType = ConvertUtils.GetDictString("indirectUseType", jsonData);
			BatchUse = ConvertUtils.GetDictIntNotNull("batchUse", jsonData);
			// EffectValue and EffectTime are Nullable<int>, so a parameter or duration can be held
			// as no value instead of 0; check HasValue before reading Value.
			EffectValue = ConvertUtils.GetDictInt("effectValue", jsonData);
			EffectHash = ConvertUtils.GetDictString("effectHash", jsonData);
			EffectTime = ConvertUtils.GetDictInt("effectTime", jsonData);
			Icon = ConvertUtils.GetDictString("icon", jsonData);
			IconLabel = ConvertUtils.GetDictString("iconLabel", jsonData);
			OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			// Both localized strings come only from the i18n object; the main data is not
			// consulted for them.
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
			Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
