/*
 * Holds one world monster unlock row whose only field is the technology needed before the monster
 * refreshes. _init reads it as a string from the "unlockTech" key. _initI18n is empty, so
 * translation data is ignored.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 主世界怪物解锁
	/// </summary>
	
	public sealed class WorldMonsterUnlock : BaseConfig {
	
		public WorldMonsterUnlock() {
			_init(null);
			_initI18n(null);
		}

		public WorldMonsterUnlock(JsonData jsonData) {
			_init(jsonData);
		}

		public WorldMonsterUnlock(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 怪物刷新所需科技
		/// </summary>
		public string UnlockTech { get; private set; }
		
		private void _init(JsonData jsonData) {
			UnlockTech = ConvertUtils.GetDictStringNotNull("unlockTech", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
