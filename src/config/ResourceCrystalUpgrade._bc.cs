/*
 * Represents one crystal production upgrade row: a float hourly collection rate and an integer
 * power value. _init reads both from a LitJson object. _initI18n reads nothing, so translation
 * data is ignored.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 水晶加成，关联表ResourceSource
	/// </summary>
	
	public sealed class ResourceCrystalUpgrade : BaseConfig {
	
		public ResourceCrystalUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public ResourceCrystalUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public ResourceCrystalUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 水晶每小时的收集速度
		/// </summary>
		public float CrystalProduceRate { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			// The rate is per hour and fractional, so 12.5 per hour gives 300 over 24 hours.
			CrystalProduceRate = ConvertUtils.GetDictFloatNotNull("crystalProduceRate", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
