/*
 * Keeps one hospital upgrade row: wounded capacity, healing speed bonus and power. _init reads
 * each of them as an int from a LitJson object. HealingSpeedAddon is integral, unlike the float
 * speed bonuses of the academy, barracks and blacksmith rows.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 医院升级
	/// </summary>
	
	public sealed class HospitalUpgrade : BaseConfig {
	
		public HospitalUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public HospitalUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public HospitalUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 伤兵容纳量
		/// </summary>
		public int WoundedCapacity { get; private set; }
	
		/// <summary>
		/// 治疗速度加成
		/// </summary>
		public int HealingSpeedAddon { get; private set; }
	
		public int Power { get; private set; }
		
		/// <summary>
		/// Because the property is an int, the healing bonus can only hold whole numbers.
		/// </summary>
		private void _init(JsonData jsonData) {
			WoundedCapacity = ConvertUtils.GetDictIntNotNull("woundedCapacity", jsonData);
			HealingSpeedAddon = ConvertUtils.GetDictIntNotNull("healingSpeedAddon", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
