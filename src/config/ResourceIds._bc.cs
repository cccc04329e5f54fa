/*
 * Stores the fixed resource ids: wood, rock, iron, food, crystal, diamond, hero soul, dragon soul,
 * obsidian, elven arrow, player experience, VIP points, union coins and stamina. _init reads all
 * fourteen as strings from a LitJson object, each from the camelCase key of its property.
 * _initI18n is empty, so translation data plays no part.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 资源Id，一些固定的资源Id填表时需要用到
	/// </summary>
	
	public sealed class ResourceIds : BaseConfig {
	
		public ResourceIds() {
			_init(null);
			_initI18n(null);
		}

		public ResourceIds(JsonData jsonData) {
			_init(jsonData);
		}

		public ResourceIds(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 木头
		/// </summary>
		public string WoodId { get; private set; }
	
		/// <summary>
		/// 石料
		/// </summary>
		public string RockId { get; private set; }
	
		/// <summary>
		/// The iron, food and crystal ids are strings in the same way as wood and rock, so callers
		/// compare them as text, not as numbers.
		/// </summary>
		public string IronId { get; private set; }
	
		public string FoodId { get; private set; }
	
		public string CrystalId { get; private set; }
	
		/// <summary>
		/// 钻石
		/// </summary>
		public string DiamondId { get; private set; }
	
		/// <summary>
		/// Hero soul and dragon soul ids sit beside the base resources and are read the same way.
		/// </summary>
		public string HeroSoulId { get; private set; }
	
		public string DragonSoulId { get; private set; }
	
		/// <summary>
		/// 黑魔法石
		/// </summary>
		public string ObsidianId { get; private set; }
	
		/// <summary>
		/// 精金箭
		/// </summary>
		public string ElvenArrowId { get; private set; }
	
		/// <summary>
		/// 玩家经验
		/// </summary>
		public string ExpId { get; private set; }
	
		/// <summary>
		/// VIP值
		/// </summary>
		public string VipPointId { get; private set; }
	
		/// <summary>
		/// 联盟币
		/// </summary>
		public string UnionCoinsId { get; private set; }
	
		/// <summary>
		/// 体力
		/// </summary>
		public string StaminaId { get; private set; }
		
		/// <summary>
		/// Assignment order carries no meaning: each property is read from its own key, independent
		/// of the others.
		/// </summary>
		private void _init(JsonData jsonData) {
			WoodId = ConvertUtils.GetDictStringNotNull("woodId", jsonData);
			RockId = ConvertUtils.GetDictStringNotNull("rockId", jsonData);
			IronId = ConvertUtils.GetDictStringNotNull("ironId", jsonData);
			FoodId = ConvertUtils.GetDictStringNotNull("foodId", jsonData);
			CrystalId = ConvertUtils.GetDictStringNotNull("crystalId", jsonData);
			DiamondId = ConvertUtils.GetDictStringNotNull("diamondId", jsonData);
			HeroSoulId = ConvertUtils.GetDictStringNotNull("heroSoulId", jsonData);
			DragonSoulId = ConvertUtils.GetDictStringNotNull("dragonSoulId", jsonData);
			ObsidianId = ConvertUtils.GetDictStringNotNull("obsidianId", jsonData);
			ElvenArrowId = ConvertUtils.GetDictStringNotNull("elvenArrowId", jsonData);
			ExpId = ConvertUtils.GetDictStringNotNull("expId", jsonData);
			VipPointId = ConvertUtils.GetDictStringNotNull("vipPointId", jsonData);
			UnionCoinsId = ConvertUtils.GetDictStringNotNull("unionCoinsId", jsonData);
			StaminaId = ConvertUtils.GetDictStringNotNull("staminaId", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
