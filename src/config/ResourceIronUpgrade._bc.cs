/*
 * Keeps one iron production upgrade row: a float hourly collection rate and an integer power
 * value. _init reads both from a LitJson object, and _initI18n reads nothing.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 铁加成，关联表ResourceSource
	/// </summary>
	
	public sealed class ResourceIronUpgrade : BaseConfig {
	
		public ResourceIronUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public ResourceIronUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public ResourceIronUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 铁每小时的收集速度
		/// </summary>
		public float IronProduceRate { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			// The rate is per hour and fractional, so 0.5 per hour gives 12 over 24 hours.
			IronProduceRate = ConvertUtils.GetDictFloatNotNull("ironProduceRate", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
