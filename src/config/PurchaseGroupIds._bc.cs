/*
 * Keeps the purchase group ids that choose which in-app purchase each panel offers. These cover a
 * normal in-game item, the castle fund, the month card, the top recommended pack and the no-payer
 * special. _init reads all five from a LitJson object, and _initI18n is empty.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 实现某强力推荐面板IAP的切换需要填写相应的机动IAP组Id
	/// </summary>
	
	public sealed class PurchaseGroupIds : BaseConfig {
	
		public PurchaseGroupIds() {
			_init(null);
			_initI18n(null);
		}

		public PurchaseGroupIds(JsonData jsonData) {
			_init(jsonData);
		}

		public PurchaseGroupIds(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 卖种道具，游戏内购买（不弹无支付时推荐；不弹城堡基金面板；不弹体力补充面板）
		/// </summary>
		public string NormalId { get; private set; }
	
		/// <summary>
		/// 城堡基金面板(系统充值)
		/// </summary>
		public string CastleFundId { get; private set; }
	
		/// <summary>
		/// 月卡面板（系统充值）
		/// </summary>
		public string MonthCardId { get; private set; }
	
		/// <summary>
		/// 强力推荐最高级礼包（系统充值）
		/// </summary>
		public string UpgradeCastleId { get; private set; }
	
		/// <summary>
		/// 玩家不花钱特惠礼包（系统充值）
		/// </summary>
		public string NoPaySpecialId { get; private set; }
		
		/// <summary>
		/// Each id is copied as a plain string; this class does not check it against any purchase
		/// list.
		/// </summary>
		private void _init(JsonData jsonData) {
			NormalId = ConvertUtils.GetDictStringNotNull("normalId", jsonData);
			CastleFundId = ConvertUtils.GetDictStringNotNull("castleFundId", jsonData);
			MonthCardId = ConvertUtils.GetDictStringNotNull("monthCardId", jsonData);
			UpgradeCastleId = ConvertUtils.GetDictStringNotNull("upgradeCastleId", jsonData);
			NoPaySpecialId = ConvertUtils.GetDictStringNotNull("noPaySpecialId", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
