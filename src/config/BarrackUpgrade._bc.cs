/*
 * Keeps one barracks upgrade row: an integer limit on concurrent training, a float training speed
 * bonus and an integer power value. _init reads all three from a LitJson object, and the empty
 * _initI18n makes any translation argument inert.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 兵营升级
	/// </summary>
	
	public sealed class BarrackUpgrade : BaseConfig {
	
		public BarrackUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public BarrackUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public BarrackUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 同时训练的兵营上限
		/// </summary>
		public int TrainingLimit { get; private set; }
	
		/// <summary>
		/// 训练速度加成
		/// </summary>
		public float TrainingSpeedAddon { get; private set; }
	
		public int Power { get; private set; }
		
		/// <summary>
		/// TrainingLimit and Power go through the int reader and the speed bonus through the float
		/// reader.
		/// </summary>
		private void _init(JsonData jsonData) {
			TrainingLimit = ConvertUtils.GetDictIntNotNull("trainingLimit", jsonData);
			TrainingSpeedAddon = ConvertUtils.GetDictFloatNotNull("trainingSpeedAddon", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
