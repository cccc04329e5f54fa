/*
 * Represents one world monster drop tier row: which chest number is awarded and its probability.
 * _init reads both as ints from a LitJson object. Because Probability is an int here, unlike the
 * float recruit probabilities, it cannot hold a fraction such as 0.25.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 主世界怪物掉落档位概率
	/// </summary>
	
	public sealed class WorldMonsterAwardProbability : BaseConfig {
	
		public WorldMonsterAwardProbability() {
			_init(null);
			_initI18n(null);
		}

		public WorldMonsterAwardProbability(JsonData jsonData) {
			_init(jsonData);
		}

		public WorldMonsterAwardProbability(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 获得第几个宝箱
		/// </summary>
		public int Number { get; private set; }
	
		public int Probability { get; private set; }
		
		private void _init(JsonData jsonData) {
			Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
			Probability = ConvertUtils.GetDictIntNotNull("probability", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
