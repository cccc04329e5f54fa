/*
 * Stores one prison upgrade row: the wait in hours before a captured player can be executed, the
 * prisoner capacity and a power value. _init reads each of them as an int from a LitJson object,
 * and _initI18n is empty.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 监狱升级
	/// </summary>
	
	public sealed class PrisonUpgrade : BaseConfig {
	
		public PrisonUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public PrisonUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public PrisonUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 玩家俘虏处死等待时间(小时)
		/// </summary>
		public int KillWaitingTime { get; private set; }
	
		/// <summary>
		/// 俘虏容纳量
		/// </summary>
		public int PrisonerLimit { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			// The wait is a whole number of hours, so a wait such as 1.5 hours cannot be
			// expressed.
			KillWaitingTime = ConvertUtils.GetDictIntNotNull("killWaitingTime", jsonData);
			PrisonerLimit = ConvertUtils.GetDictIntNotNull("prisonerLimit", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
