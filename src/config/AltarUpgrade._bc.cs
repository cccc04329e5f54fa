/*
 * Stores one altar upgrade row: four float bonuses for attack, defence, health and speed, plus an
 * integer power value. Each constructor calls _init to read them from a LitJson object. The
 * parameterless and two-argument constructors also call _initI18n, which reads nothing.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 祭坛升级
	/// </summary>
	
	public sealed class AltarUpgrade : BaseConfig {
	
		public AltarUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public AltarUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public AltarUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 攻击加成
		/// </summary>
		public float AttackAddon { get; private set; }
	
		/// <summary>
		/// 防御加成
		/// </summary>
		public float DefenceAddon { get; private set; }
	
		/// <summary>
		/// 生命加成
		/// </summary>
		public float HealthAddon { get; private set; }
	
		/// <summary>
		/// 速度加成
		/// </summary>
		public float SpeedAddon { get; private set; }
	
		public int Power { get; private set; }
		
		/// <summary>
		/// The reader is picked by field type, so a bonus such as 0.05 keeps its fraction while
		/// Power stays a whole number.
		/// </summary>
		private void _init(JsonData jsonData) {
			AttackAddon = ConvertUtils.GetDictFloatNotNull("attackAddon", jsonData);
			DefenceAddon = ConvertUtils.GetDictFloatNotNull("defenceAddon", jsonData);
			HealthAddon = ConvertUtils.GetDictFloatNotNull("healthAddon", jsonData);
			SpeedAddon = ConvertUtils.GetDictFloatNotNull("speedAddon", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
