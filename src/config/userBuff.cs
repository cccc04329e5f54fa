/*
 * Describes one user buff. _init reads the id, category and type from the main LitJson data.
 * _initI18n reads the localized title, the plain description and a description containing
 * placeholders. The TYPE_ constants list value and percent buff and debuff kinds named for Type.
 */
using UnityEngine;

namespace config
{ 
	// 对应 userBuff.json
	public sealed class UserBuff : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public UserBuff()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public UserBuff(LitJson.JsonData jsonData)
        {
            // All three localized strings stay null with this constructor.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public UserBuff(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }

		/// <summary>
		/// An ordinal == test against these values is case-sensitive, so "valueDeBuff" and
		/// "percentDeBuff" must keep their capital B to match.
		/// </summary>
		public const string TYPE_VALUEBUFF = "valueBuff"; // 数值加成
		public const string TYPE_VALUEDEBUFF = "valueDeBuff"; // 数值削弱
		public const string TYPE_PERCENTBUFF = "percentBuff"; // 百分比加成
		public const string TYPE_PERCENTDEBUFF = "percentDeBuff"; // 百分比削弱


		public string Id { get; private set; }

		// i18n 名称
		public string Title { get; private set; }

		// i18n 说明
		public string Description { get; private set; }

		// i18n 带占位符的说明
		public string DescriptionWithPlaceholder { get; private set; }

		// buff类别
		public string Category { get; private set; }

		// 类型
		public string Type { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Category = ConvertUtils.GetDictStringNotNull("category", jsonData);
			Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
			Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
			// DescriptionWithPlaceholder is stored unfilled; nothing here substitutes values into
			// its placeholders.
			DescriptionWithPlaceholder = ConvertUtils.GetDictStringNotNull("descriptionWithPlaceholder", jsonDataI18n);
        }
    }
}
