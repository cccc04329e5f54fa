/*
 * Holds one union treasure row: an id, a quality and a UnionGift value from the main LitJson row,
 * plus Name from the i18n row. Quality is documented as one of the five QUALITY_ string constants,
 * which callers can compare against.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 联盟国宝
    /// </summary>
    public sealed class UnionBigGift : BaseConfig
    {
        public UnionBigGift() { _init(null); _initI18n(null); }
        public UnionBigGift(JsonData jsonData) { _init(jsonData); }
        public UnionBigGift(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

		#region 品质 QUALITY
		public const string QUALITY_WHITE = "white";
		public const string QUALITY_GREEN = "green";
		public const string QUALITY_BLUE = "blue";
		public const string QUALITY_PURPLE = "purple";
		public const string QUALITY_GOLD = "gold";
		#endregion

		/// <summary>
		/// ID
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// 名称
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// 品质
		/// One of QUALITY_XXX
		/// </summary>
		public string Quality { get; private set; }

		/// <summary>
		/// 联盟国宝厂
		/// </summary>
		public string UnionGift { get; private set; }

		private void _init(JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// Quality is stored as read; no check against QUALITY_WHITE through QUALITY_GOLD
			// happens here.
			Quality = ConvertUtils.GetDictStringNotNull("quality", jsonData);
			UnionGift = ConvertUtils.GetDictStringNotNull("unionGift", jsonData);
		}

		private void _initI18n(JsonData jsonDataI18n)
		{
			// Skipped by the one-argument constructor, which leaves Name null.
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
		}
    }
}
