/*
 * Holds one recommended technology entry: a technology id string and an integer level. _init reads
 * them from the "techId" and "level" keys of a LitJson object. _initI18n reads nothing, so
 * translation data passed in is ignored.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 推荐科技
	/// </summary>
	
	public sealed class TechnologyRecommend : BaseConfig {
	
		public TechnologyRecommend() {
			_init(null);
			_initI18n(null);
		}

		public TechnologyRecommend(JsonData jsonData) {
			_init(jsonData);
		}

		public TechnologyRecommend(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 科技ID
		/// </summary>
		public string TechId { get; private set; }
	
		/// <summary>
		/// 科技等级
		/// </summary>
		public int Level { get; private set; }
		
		private void _init(JsonData jsonData) {
			TechId = ConvertUtils.GetDictStringNotNull("techId", jsonData);
			Level = ConvertUtils.GetDictIntNotNull("level", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
