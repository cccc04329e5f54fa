/*
 * Config record of four union technology id strings, each read from the camelCase JSON key that
 * matches its property; the config containers build it through its JsonData constructors.
 */
using LitJson;

namespace config
{
	/// <summary>
	/// 工会科技id
	/// </summary>
	public sealed class UnionTechnologyIds : BaseConfig
	{
		/// <summary>
		/// Used by the container indexers for missing entries; _init receives null.
		/// </summary>
		public UnionTechnologyIds()
		{
			this._init(null);
			this._initI18n(null);
		}
		
		public UnionTechnologyIds(JsonData jsonData)
		{
			this._init(jsonData);
		}

		public UnionTechnologyIds(JsonData jsonData, JsonData jsonDataI18n)
		{
			this._init(jsonData);
			this._initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 扩大工会
		/// </summary>
		public string EnlargeUnionId { get; private set; }

		/// <summary>
		/// 工会城堡等级I
		/// </summary>
		public string UnionCastleLevelIId { get; private set; }

		/// <summary>
		/// 工会城堡等级II
		/// </summary>
		public string UnionCastleLevelIIId { get; private set; }

		/// <summary>
		/// 蛮族货物领域
		/// </summary>
		public string BarbarianGoodsFieldId { get; private set; }

		/// <summary>
		/// Key strings must match the data exactly, including the Roman-numeral suffixes in the
		/// castle level keys.
		/// </summary>
		private void _init(JsonData jsonData)
		{
			this.EnlargeUnionId = ConvertUtils.GetDictStringNotNull("enlargeUnionId", jsonData);
			this.UnionCastleLevelIId = ConvertUtils.GetDictStringNotNull("unionCastleLevelIId", jsonData);
			this.UnionCastleLevelIIId = ConvertUtils.GetDictStringNotNull("unionCastleLevelIIId", jsonData);
			this.BarbarianGoodsFieldId = ConvertUtils.GetDictStringNotNull("barbarianGoodsFieldId", jsonData);
		}

		private void _initI18n(JsonData jsonDataI18n)
		{
		}
	}
}
