/*
 * Carries one normal-recruit probability row: an id string, an integer count and a float
 * probability. _init reads them from a LitJson object. It has the same shape as the
 * advanced-recruit row, except that the id comes from the "normalId" key.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 平招概率
	/// </summary>
	
	public sealed class NormalHeroProbability : BaseConfig {
	
		public NormalHeroProbability() {
			_init(null);
			_initI18n(null);
		}

		public NormalHeroProbability(JsonData jsonData) {
			_init(jsonData);
		}

		public NormalHeroProbability(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		public string NormalId { get; private set; }
	
		/// <summary>
		/// 首次招伯爵将输，其他靠概率
		/// </summary>
		public int Number { get; private set; }
	
		public float Probability { get; private set; }
		
		private void _init(JsonData jsonData) {
			NormalId = ConvertUtils.GetDictStringNotNull("normalId", jsonData);
			Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
			Probability = ConvertUtils.GetDictFloatNotNull("probability", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
