/*
 * Config record holding the id string of each daily union task type, each read from the camelCase
 * JSON key that matches its property. ConfigHash and ConfigList build it through its JsonData
 * constructors, and their indexers use the parameterless one for missing entries.
 */
using LitJson;

namespace config
{
	/// <summary>
	/// 工会日常任务id
	/// </summary>
	public sealed class UnionDailyIds : BaseConfig
	{
		/// <summary>
		/// Runs _init with null data, so even a default instance has every property assigned
		/// whatever ConvertUtils returns.
		/// </summary>
		public UnionDailyIds()
		{
			this._init(null);
			this._initI18n(null);
		}
		
		/// <summary>
		/// Chosen by the one-argument ConfigHash and ConfigList constructors; it skips _initI18n,
		/// which makes no difference while that method is empty.
		/// </summary>
		public UnionDailyIds(JsonData jsonData)
		{
			this._init(jsonData);
		}

		public UnionDailyIds(JsonData jsonData, JsonData jsonDataI18n)
		{
			this._init(jsonData);
			this._initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 击杀怪物
		/// </summary>
		public string HitMonsterId { get; private set; }

		/// <summary>
		/// 捐赠
		/// </summary>
		public string DonateId { get; private set; }

		/// <summary>
		/// 摧毁蛮族屯垦
		/// </summary>
		public string DestroyBarbarianId { get; private set; }

		/// <summary>
		/// 运输资源
		/// </summary>
		public string TransportResourceId { get; private set; }

		/// <summary>
		/// 采集资源
		/// </summary>
		public string CollectResourceId { get; private set; }

		/// <summary>
		/// 帮助
		/// </summary>
		public string HelpId { get; private set; }

		/// <summary>
		/// 购买物品
		/// </summary>
		public string PurchaseId { get; private set; }

		/// <summary>
		/// 工会任务
		/// </summary>
		public string UnionTaskId { get; private set; }

		/// <summary>
		/// 地狱事件
		/// </summary>
		public string HellEventId { get; private set; }

		/// <summary>
		/// Every property is assigned here and nowhere else, since the setters are private.
		/// </summary>
		private void _init(JsonData jsonData)
		{
			this.HitMonsterId = ConvertUtils.GetDictStringNotNull("hitMonsterId", jsonData);
			this.DonateId = ConvertUtils.GetDictStringNotNull("donateId", jsonData);
			this.DestroyBarbarianId = ConvertUtils.GetDictStringNotNull("destroyBarbarianId", jsonData);
			this.TransportResourceId = ConvertUtils.GetDictStringNotNull("transportResourceId", jsonData);
			this.CollectResourceId = ConvertUtils.GetDictStringNotNull("collectResourceId", jsonData);
			this.HelpId = ConvertUtils.GetDictStringNotNull("helpId", jsonData);
			this.PurchaseId = ConvertUtils.GetDictStringNotNull("purchaseId", jsonData);
			this.UnionTaskId = ConvertUtils.GetDictStringNotNull("unionTaskId", jsonData);
			this.HellEventId = ConvertUtils.GetDictStringNotNull("hellEventId", jsonData);
		}

		/// <summary>
		/// Takes the localisation data but reads nothing from it.
		/// </summary>
		private void _initI18n(JsonData jsonDataI18n)
		{
		}
	}
}
