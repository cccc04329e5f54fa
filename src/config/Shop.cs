/*
 * Maps one shop listing. _init reads every field from the main LitJson data: goods id, count,
 * price, original price, start and end times, purchase limits, display flags and sort order.
 * _initI18n is empty, so all three constructors produce the same values for the same main data,
 * and the i18n argument is ignored.
 */
using UnityEngine;

namespace config
{ 
	// 对应 Shop.json
	public sealed class Shop : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Shop()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Shop(LitJson.JsonData jsonData)
        {
            // Since no field is localized, this constructor already yields a complete object.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Shop(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// 道具id
		public string GoodsId { get; private set; }

		// 数量
		public int Number { get; private set; }

		// gem单价
		public int Price { get; private set; }

		// gem原价
		public int OriPrice { get; private set; }

		// 开始时间
		public int StartTime { get; private set; }

		// 结束时间
		public int EndTime { get; private set; }

		// 每日限制（该商品每日可购买量，为0时无日限制）
		public int DailyLimit { get; private set; }

		// 限制（每日/永久，该商品可购买量，为0时无限制）
		public int Limit { get; private set; }

		// 商品显示状态 -1：在皇宫内不显示  （升级到1的时候，前端刷新界面，后台发送购买弹出框）0：隐藏 1首先显示 
		public int Show { get; private set; }

		// 一键购买显示状态 0是不显示 1是显示
		public int QuickShow { get; private set; }

		// 排序
		public int OrderNum { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// This class does not resolve GoodsId to a goods record; it only stores the string.
			GoodsId = ConvertUtils.GetDictStringNotNull("goodsId", jsonData);
			Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
			Price = ConvertUtils.GetDictIntNotNull("price", jsonData);
			OriPrice = ConvertUtils.GetDictIntNotNull("oriPrice", jsonData);
			StartTime = ConvertUtils.GetDictIntNotNull("startTime", jsonData);
			EndTime = ConvertUtils.GetDictIntNotNull("endTime", jsonData);
			// DailyLimit and Limit are stored as read. The zero-means-unlimited rule in their
			// comments is not applied here, so callers must handle 0 themselves.
			DailyLimit = ConvertUtils.GetDictIntNotNull("dailyLimit", jsonData);
			Limit = ConvertUtils.GetDictIntNotNull("limit", jsonData);
			Show = ConvertUtils.GetDictIntNotNull("show", jsonData);
			QuickShow = ConvertUtils.GetDictIntNotNull("quickShow", jsonData);
			OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
		}

		/// <summary>
		/// Empty because Shop has no localized fields; the null passed by the parameterless
		/// constructor is never read.
		/// </summary>
		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
        }
    }
}
