/*
 * Holds one row of a goods table as read-only values, copied out of LitJson JsonData by
 * ConvertUtils once at construction. Id, Star, OpenTime and AwardPack come from the main row,
 * while Name comes only from a separate i18n row. Which constructor is used therefore decides
 * whether Name is filled.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 蛮族商品表
    /// </summary>
    public sealed class BarbarianGoods : BaseConfig
    {
        public BarbarianGoods() { _init(null); _initI18n(null); }
        /// <summary>
        /// Skips _initI18n, so Name stays null for objects built this way.
        /// </summary>
        public BarbarianGoods(JsonData jsonData) { _init(jsonData); }
        public BarbarianGoods(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

		/// <summary>
		/// 商品ID
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// 名称
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// 星级
		/// </summary>
		public int Star { get; private set; }

		/// <summary>
		/// 开启时间（单位：毫秒）
		/// </summary>
		public int OpenTime { get; private set; }

		/// <summary>
		/// 奖励包类型
		/// One of UserBox.ICON_XXX
		/// </summary>
		public string AwardPack { get; private set; }

		private void _init(JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Star = ConvertUtils.GetDictIntNotNull("star", jsonData);
			// If the millisecond unit in the doc comment holds, an int caps OpenTime at
			// 2,147,483,647 ms, about 24.8 days.
			OpenTime = ConvertUtils.GetDictIntNotNull("openTime", jsonData);
			AwardPack = ConvertUtils.GetDictStringNotNull("awardPack", jsonData);
		}

		private void _initI18n(JsonData jsonDataI18n)
		{
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
		}
    }
}
