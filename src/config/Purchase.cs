/*
 * Holds one purchase offer: diamond amounts, a float price, an optional purchase limit, a store
 * key and raw comma-separated reward lists. These come from the main LitJson row, while only Tag
 * is taken from the i18n row. Most fields go through NotNull helpers; PurchaseLimit, the reward
 * lists and UnionGift use the plain helpers instead.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// The class is sealed and its setters are private, so all values are fixed once a constructor
    /// returns.
    /// </summary>
    public sealed class Purchase : BaseConfig
    {
        public Purchase() { _init(null); _initI18n(null); }
        public Purchase(JsonData jsonData) { _init(jsonData); }
        public Purchase(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 钻石数量
        /// </summary>
        public int Diamond { get; private set; }

        /// <summary>
        /// 额外赠送钻石数量(大于0表示)
        /// </summary>
        public int ExtraDiamond { get; private set; }

        /// <summary>
        /// 价格(单位：美元)
        /// </summary>
        public float Price { get; private set; }

        /// <summary>
        /// 原价（<=0表示无折扣）
        /// </summary>
        public int Discount { get; private set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; private set; }

        /// <summary>
        /// 购买次数限制(null-> 无限制，1 -> 仅能购买一次，依次类推)
        /// </summary>
        public int? PurchaseLimit { get; private set; }

        /// <summary>
        /// 游戏币Key
        /// </summary>
		public string PurchaseKey { get; private set; }

        /// <summary>
        /// 奖励物品ID（多个用逗号分割）
        /// </summary>
        public string ThingIds { get; private set; }

        /// <summary>
        /// 奖励物品数量（多个用逗号分割）
        /// </summary>
        public string Numbers { get; private set; }

        /// <summary>
        /// 联盟国宝类型
        /// </summary>
        public string UnionGift { get; private set; }

        private void _init(JsonData jsonData)
        {
            Diamond = ConvertUtils.GetDictIntNotNull("diamond", jsonData);
            ExtraDiamond = ConvertUtils.GetDictIntNotNull("extraDiamond", jsonData);
            Price = ConvertUtils.GetDictFloatNotNull("price", jsonData);
            Discount = ConvertUtils.GetDictIntNotNull("discount", jsonData);
            // PurchaseLimit is int?, so it can hold null, which its doc comment reads as
            // unlimited; a value of 1 means a single purchase only.
            PurchaseLimit = ConvertUtils.GetDictInt("purchaseLimit", jsonData);
            PurchaseKey = ConvertUtils.GetDictStringNotNull("purchaseKey", jsonData);
            ThingIds = ConvertUtils.GetDictString("thingIds", jsonData);
            Numbers = ConvertUtils.GetDictString("numbers", jsonData);
            UnionGift = ConvertUtils.GetDictString("unionGift", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
            // With the one-argument constructor this line never runs, and Tag stays null.
            Tag = ConvertUtils.GetDictString("tag", jsonDataI18n);
        }
    }
}
