/*
 * Stores one embassy upgrade row: integer reinforcement and transport limits, a float transport
 * loss and an integer power value. _init reads all four from a LitJson object. _initI18n is empty,
 * so the two-argument constructor ends in the same state as the one-argument one.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 大使馆升级
	/// </summary>
	
	public sealed class EmbassyUpgrade : BaseConfig {
	
		public EmbassyUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public EmbassyUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public EmbassyUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 每户可以支援上限
		/// </summary>
		public int ReinforceLimit { get; private set; }
	
		/// <summary>
		/// 运输上限
		/// </summary>
		public int TransportLimit { get; private set; }
	
		/// <summary>
		/// 运输损耗
		/// </summary>
		public float TransportTax { get; private set; }
	
		public int Power { get; private set; }
		
		/// <summary>
		/// TransportTax is the only field read as a float, so a fractional loss such as 0.1 is
		/// kept.
		/// </summary>
		private void _init(JsonData jsonData) {
			ReinforceLimit = ConvertUtils.GetDictIntNotNull("reinforceLimit", jsonData);
			TransportLimit = ConvertUtils.GetDictIntNotNull("transportLimit", jsonData);
			TransportTax = ConvertUtils.GetDictFloatNotNull("transportTax", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
