/*
 * Stores one watch tower upgrade row: power comes from the main data and the effect description
 * from translation data. Only the parameterless and two-argument constructors call _initI18n, so
 * EffectDesc stays null after the one-argument constructor.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 瞭望塔升级
	/// </summary>
	
	public sealed class WatchTowerUpgrade : BaseConfig {
	
		public WatchTowerUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public WatchTowerUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public WatchTowerUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		public string EffectDesc { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
			EffectDesc = ConvertUtils.GetDictStringNotNull("effectDesc", jsonDataI18n);
		}

	}
	
}
