/*
 * Holds one wall upgrade row: an integer wall health, a float wall defence and an integer power
 * value. _init reads all three from a LitJson object. _initI18n is empty, so translation data
 * passed in is ignored.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 城墙升级
	/// </summary>
	
	public sealed class WallUpgrade : BaseConfig {
	
		public WallUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public WallUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public WallUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 城墙生命值
		/// </summary>
		public int WallHealth { get; private set; }
	
		/// <summary>
		/// 城墙防御值
		/// </summary>
		public float WallDefence { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			// Health is read as an int and defence as a float, so a defence value such as 12.5
			// keeps its fraction.
			WallHealth = ConvertUtils.GetDictIntNotNull("wallHealth", jsonData);
			WallDefence = ConvertUtils.GetDictFloatNotNull("wallDefence", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
