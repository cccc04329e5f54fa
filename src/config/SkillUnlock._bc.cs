/*
 * Represents one skill unlock row whose only field is the hero star level needed. _init reads it
 * as an int from the "unlockStar" key. The empty _initI18n leaves translation data unused.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 技能解锁
	/// </summary>
	
	public sealed class SkillUnlock : BaseConfig {
	
		public SkillUnlock() {
			_init(null);
			_initI18n(null);
		}

		public SkillUnlock(JsonData jsonData) {
			_init(jsonData);
		}

		public SkillUnlock(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 该技能解锁所需英雄星级
		/// </summary>
		public int UnlockStar { get; private set; }
		
		private void _init(JsonData jsonData) {
			UnlockStar = ConvertUtils.GetDictIntNotNull("unlockStar", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
