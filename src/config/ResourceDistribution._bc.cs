/*
 * Holds one territory resource band row with integer outer and inner border lengths. _init reads
 * them from the "outerBorderLength" and "innerBorderLength" keys of a LitJson object. _initI18n is
 * empty, so the two-argument constructor adds nothing.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 领地资源带,只对屯田开放
	/// </summary>
	
	public sealed class ResourceDistribution : BaseConfig {
	
		public ResourceDistribution() {
			_init(null);
			_initI18n(null);
		}

		public ResourceDistribution(JsonData jsonData) {
			_init(jsonData);
		}

		public ResourceDistribution(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		public int OuterBorderLength { get; private set; }
	
		/// <summary>
		/// 外圈包括内圈一共有多长
		/// </summary>
		public int InnerBorderLength { get; private set; }
		
		private void _init(JsonData jsonData) {
			OuterBorderLength = ConvertUtils.GetDictIntNotNull("outerBorderLength", jsonData);
			InnerBorderLength = ConvertUtils.GetDictIntNotNull("innerBorderLength", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
