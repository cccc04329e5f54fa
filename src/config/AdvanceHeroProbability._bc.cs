/*
 * Carries one advanced-recruit probability row: an id string, an integer count and a float
 * probability. Each constructor calls _init to read them from a LitJson object, and _initI18n
 * reads nothing.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 高招概率
	/// </summary>
	
	public sealed class AdvanceHeroProbability : BaseConfig {
	
		public AdvanceHeroProbability() {
			_init(null);
			_initI18n(null);
		}

		public AdvanceHeroProbability(JsonData jsonData) {
			_init(jsonData);
		}

		public AdvanceHeroProbability(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		public string AdvanceId { get; private set; }
	
		public int Number { get; private set; }
	
		public float Probability { get; private set; }
		
		/// <summary>
		/// Each key is the camelCase form of its property name, so "advanceId" fills AdvanceId and
		/// "probability" fills Probability.
		/// </summary>
		private void _init(JsonData jsonData) {
			AdvanceId = ConvertUtils.GetDictStringNotNull("advanceId", jsonData);
			Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
			Probability = ConvertUtils.GetDictFloatNotNull("probability", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
