/*
 * Stores one union gift level row whose only field is the experience needed for that level. _init
 * reads it as an int from the "exp" key. _initI18n is empty, so translation data has no effect.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 联盟礼包等级
	/// </summary>
	
	public sealed class UnionGiftLevel : BaseConfig {
	
		public UnionGiftLevel() {
			_init(null);
			_initI18n(null);
		}

		public UnionGiftLevel(JsonData jsonData) {
			_init(jsonData);
		}

		public UnionGiftLevel(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 当前等级所需经验
		/// </summary>
		public int Exp { get; private set; }
		
		private void _init(JsonData jsonData) {
			Exp = ConvertUtils.GetDictIntNotNull("exp", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
