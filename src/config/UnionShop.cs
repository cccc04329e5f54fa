/*
 * Holds one union shop listing: an id, the goods id it sells, an int price, start and end times,
 * and a sort order. All are read once from a LitJson row via ConvertUtils.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 联盟熔炉
    /// </summary>
    public sealed class UnionShop : BaseConfig
    {
        public UnionShop() { _init(null); _initI18n(null); }
        public UnionShop(JsonData jsonData) { _init(jsonData); }
        public UnionShop(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

		/// <summary>
		/// 编号
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// 商品 ID
		/// </summary>
		public string GoodsId { get; private set; }

		/// <summary>
		/// 价格
		/// </summary>
		public int Price { get; private set; }

		/// <summary>
		/// 开始时间
		/// </summary>
		public int StartTime { get; private set; }

		/// <summary>
		/// 结束时间
		/// </summary>
		public int EndTime { get; private set; }

		/// <summary>
		/// 排序
		/// </summary>
		public int OrderNum { get; private set; }

		private void _init(JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			GoodsId = ConvertUtils.GetDictStringNotNull("goodsId", jsonData);
			Price = ConvertUtils.GetDictIntNotNull("price", jsonData);
			// StartTime and EndTime are ints with no unit stated, and this class does not check
			// that the start comes before the end.
			StartTime = ConvertUtils.GetDictIntNotNull("startTime", jsonData);
			EndTime = ConvertUtils.GetDictIntNotNull("endTime", jsonData);
			// OrderNum is stored for callers that sort listings; no sorting happens here.
			OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
		}

		private void _initI18n(JsonData jsonDataI18n)
		{
        }
    }
}
