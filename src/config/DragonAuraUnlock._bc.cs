/*
 * Carries one dragon aura unlock row whose only field is the required dragon level. _init reads it
 * as an int from the "unlockLevel" key. _initI18n is empty, so any translation data passed in has
 * no effect.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 巨龙光环解锁
	/// </summary>
	
	public sealed class DragonAuraUnlock : BaseConfig {
	
		public DragonAuraUnlock() {
			_init(null);
			_initI18n(null);
		}

		public DragonAuraUnlock(JsonData jsonData) {
			_init(jsonData);
		}

		public DragonAuraUnlock(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 光环解锁所需巨龙等级
		/// </summary>
		public int UnlockLevel { get; private set; }
		
		private void _init(JsonData jsonData) {
			UnlockLevel = ConvertUtils.GetDictIntNotNull("unlockLevel", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
