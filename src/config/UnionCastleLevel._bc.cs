/*
 * Carries one union castle level row: a float destroy speed ratio, an integer limit on defender
 * soldier types and an integer radiation radius. _init reads all three from a LitJson object, and
 * _initI18n is empty.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 主堡等级
	/// </summary>
	
	public sealed class UnionCastleLevel : BaseConfig {
	
		public UnionCastleLevel() {
			_init(null);
			_initI18n(null);
		}

		public UnionCastleLevel(JsonData jsonData) {
			_init(jsonData);
		}

		public UnionCastleLevel(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 困难中心摧毁速度占比
		/// </summary>
		public float DestroySpeedRatio { get; private set; }
	
		/// <summary>
		/// 攻打联盟时，守军可配置兵种数量上限
		/// </summary>
		public int ReinforceSoldiersNumber { get; private set; }
	
		/// <summary>
		/// 辐射半径
		/// </summary>
		public int RadiationRadius { get; private set; }
		
		/// <summary>
		/// DestroySpeedRatio is the only float, so a share such as 0.75 is kept; the limit and the
		/// radius are whole numbers.
		/// </summary>
		private void _init(JsonData jsonData) {
			DestroySpeedRatio = ConvertUtils.GetDictFloatNotNull("destroySpeedRatio", jsonData);
			ReinforceSoldiersNumber = ConvertUtils.GetDictIntNotNull("reinforceSoldiersNumber", jsonData);
			RadiationRadius = ConvertUtils.GetDictIntNotNull("radiationRadius", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
