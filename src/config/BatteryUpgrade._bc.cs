/*
 * Represents one arrow tower upgrade row with an integer attack value and an integer power value.
 * _init reads both from a LitJson object through the int reader, and _initI18n is empty, so
 * translation data changes nothing.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 箭塔升级
	/// </summary>
	
	public sealed class BatteryUpgrade : BaseConfig {
	
		public BatteryUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public BatteryUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public BatteryUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		public int BatteryAttack { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			BatteryAttack = ConvertUtils.GetDictIntNotNull("batteryAttack", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
