/*
 * Config record of the three id strings behind a union flag, its badge, background shape and
 * background colour. Each is read from the JSON key with the same camelCase name.
 */
using LitJson;

namespace config
{
	/// <summary>
	/// 工会旗帜id
	/// </summary>
	public sealed class UnionFlagIds : BaseConfig
	{
		/// <summary>
		/// Default instance, built by the container indexers for missing entries; its properties
		/// come from _init with null data.
		/// </summary>
		public UnionFlagIds()
		{
			this._init(null);
			this._initI18n(null);
		}
		
		public UnionFlagIds(JsonData jsonData)
		{
			this._init(jsonData);
		}

		public UnionFlagIds(JsonData jsonData, JsonData jsonDataI18n)
		{
			this._init(jsonData);
			this._initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 旗帜中心图标id
		/// </summary>
		public string BadgeId { get; private set; }

		/// <summary>
		/// 旗帜背景形状id
		/// </summary>
		public string BackgroundShapeId { get; private set; }

		/// <summary>
		/// 旗帜背景颜色id
		/// </summary>
		public string BackgroundColourId { get; private set; }

		private void _init(JsonData jsonData)
		{
			this.BadgeId = ConvertUtils.GetDictStringNotNull("badgeId", jsonData);
			this.BackgroundShapeId = ConvertUtils.GetDictStringNotNull("backgroundShapeId", jsonData);
			this.BackgroundColourId = ConvertUtils.GetDictStringNotNull("backgroundColourId", jsonData);
		}

		/// <summary>
		/// The localisation data is ignored.
		/// </summary>
		private void _initI18n(JsonData jsonDataI18n)
		{
		}
	}
}
