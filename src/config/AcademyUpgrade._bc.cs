/*
 * Holds one academy upgrade row from a LitJson object. Every constructor calls _init, which copies
 * the float technology speed bonus and the integer power value into properties only this class can
 * set. _initI18n is empty, so translation data is ignored.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 研究院升级
	/// </summary>
	
	public sealed class AcademyUpgrade : BaseConfig {
	
		public AcademyUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public AcademyUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public AcademyUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 科技升级速度加成
		/// </summary>
		public float TechnologySpeedAddon { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			TechnologySpeedAddon = ConvertUtils.GetDictFloatNotNull("technologySpeedAddon", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
