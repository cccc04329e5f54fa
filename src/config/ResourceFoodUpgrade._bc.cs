/*
 * Carries one food production upgrade row: a float hourly collection rate and an integer power
 * value. _init reads both from a LitJson object, and _initI18n reads nothing.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 食量加成，关联表ResourceSource
	/// </summary>
	
	public sealed class ResourceFoodUpgrade : BaseConfig {
	
		public ResourceFoodUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public ResourceFoodUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public ResourceFoodUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 食量每小时的收集速度
		/// </summary>
		public float FoodProduceRate { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			// The rate is per hour and fractional, so 2.5 per hour gives 60 over 24 hours.
			FoodProduceRate = ConvertUtils.GetDictFloatNotNull("foodProduceRate", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
