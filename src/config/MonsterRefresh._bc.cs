/*
 * Holds one monster refresh rule row whose only field is a monster id string. _init reads it from
 * the "monsterId" key. The empty _initI18n ignores any translation data handed to the two-argument
 * constructor.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 怪物刷新规则
	/// </summary>
	
	public sealed class MonsterRefresh : BaseConfig {
	
		public MonsterRefresh() {
			_init(null);
			_initI18n(null);
		}

		public MonsterRefresh(JsonData jsonData) {
			_init(jsonData);
		}

		public MonsterRefresh(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 怪物Id
		/// </summary>
		public string MonsterId { get; private set; }
		
		private void _init(JsonData jsonData) {
			MonsterId = ConvertUtils.GetDictStringNotNull("monsterId", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
