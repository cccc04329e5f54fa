/*
 * Represents one rally ground upgrade row: an integer count of rallies or alerts that can be
 * launched, and an integer power value. _init reads both from a LitJson object. _initI18n reads
 * nothing, so translation data passed in is ignored.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 集结场升级
	/// </summary>
	
	public sealed class MassUpgrade : BaseConfig {
	
		public MassUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public MassUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public MassUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 发起警戒/集结数量
		/// </summary>
		public int RallyCapacity { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			RallyCapacity = ConvertUtils.GetDictIntNotNull("rallyCapacity", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
