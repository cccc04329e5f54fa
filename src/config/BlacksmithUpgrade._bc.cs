/*
 * Holds one blacksmith upgrade row: a float forging speed bonus and an integer power value. _init
 * copies them from a LitJson object into properties only this class can set. _initI18n reads
 * nothing, so translation data passed to the two-argument constructor is ignored.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 铁匠铺升级
	/// </summary>
	
	public sealed class BlacksmithUpgrade : BaseConfig {
	
		public BlacksmithUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public BlacksmithUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public BlacksmithUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 锻造速度加成
		/// </summary>
		public float ForgingSpeedAddon { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			ForgingSpeedAddon = ConvertUtils.GetDictFloatNotNull("forgingSpeedAddon", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
