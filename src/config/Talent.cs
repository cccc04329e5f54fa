/*
 * Builds one talent record. _init reads the id, type, buff, prerequisite talent and its level,
 * icon and icon label from the main LitJson data. _initI18n reads the localized name and
 * description. The TYPE_ constants list the values named for Type. A prerequisite is a pair:
 * DependTalent as an id string and DependTalentLevel as a Nullable<int>.
 */
using UnityEngine;
using System;

namespace config
{ 
	// 对应 Talent.json
	public sealed class Talent : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Talent()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Talent(LitJson.JsonData jsonData)
        {
            // Name and Description remain null here.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Talent(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }

		public const string TYPE_DEVELOP = "develop"; // 内政
		/// <summary>
		/// TYPE_MILITARY has the same string as Goods.TYPE_MILITARY, but they are separate
		/// constants, so compare each against its own class's field.
		/// </summary>
		public const string TYPE_MILITARY = "military"; // 军事


		public string Id { get; private set; }

		// i18n 名称
		public string Name { get; private set; }

		// 类型
		public string Type { get; private set; }

		// 加成项
		public string Buff { get; private set; }

		// 前置天赋
		public string DependTalent { get; private set; }

		// 前置天赋等级
		public Nullable<int> DependTalentLevel { get; private set; }

		// 图标
		public string Icon { get; private set; }

		// 图标标签
		public string IconLabel { get; private set; }

		// i18n 描述
		public string Description { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
			Buff = ConvertUtils.GetDictStringNotNull("buff", jsonData);
			DependTalent = ConvertUtils.GetDictString("dependTalent", jsonData);
			// DependTalentLevel is nullable and read independently of DependTalent; nothing here
			// ensures both are set together, so check each.
			DependTalentLevel = ConvertUtils.GetDictInt("dependTalentLevel", jsonData);
			Icon = ConvertUtils.GetDictString("icon", jsonData);
			IconLabel = ConvertUtils.GetDictString("iconLabel", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
			Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
