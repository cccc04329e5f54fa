/*
 * Keeps one union technology stage unlock row whose only field is the technology level needed.
 * _init reads it as an int from the "unlockTechnologyLevel" key. The empty _initI18n ignores any
 * translation data passed to the two-argument constructor.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 联盟科技阶段解锁条件
	/// </summary>
	
	public sealed class UnionTechnologyStageUnlock : BaseConfig {
	
		public UnionTechnologyStageUnlock() {
			_init(null);
			_initI18n(null);
		}

		public UnionTechnologyStageUnlock(JsonData jsonData) {
			_init(jsonData);
		}

		public UnionTechnologyStageUnlock(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 解锁联盟科技所需科技等级
		/// </summary>
		public int UnlockTechnologyLevel { get; private set; }
		
		private void _init(JsonData jsonData) {
			UnlockTechnologyLevel = ConvertUtils.GetDictIntNotNull("unlockTechnologyLevel", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
