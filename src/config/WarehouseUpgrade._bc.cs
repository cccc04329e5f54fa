/*
 * Carries one warehouse upgrade row: an integer cap on protected resources, an integer count of
 * treasure queues and an integer power value. _init reads all three from a LitJson object, and
 * _initI18n is empty.
 */
using LitJson;

namespace config {
	/// <summary>
	/// 仓库升级
	/// </summary>
	
	public sealed class WarehouseUpgrade : BaseConfig {
	
		public WarehouseUpgrade() {
			_init(null);
			_initI18n(null);
		}

		public WarehouseUpgrade(JsonData jsonData) {
			_init(jsonData);
		}

		public WarehouseUpgrade(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 资源保护上限
		/// </summary>
		public int ProtectionStorage { get; private set; }
	
		/// <summary>
		/// 宝箱队列数量
		/// </summary>
		public int TreasureQueueNum { get; private set; }
	
		public int Power { get; private set; }
		
		private void _init(JsonData jsonData) {
			// All three fields go through the int reader, so protected storage and queue count are
			// whole numbers.
			ProtectionStorage = ConvertUtils.GetDictIntNotNull("protectionStorage", jsonData);
			TreasureQueueNum = ConvertUtils.GetDictIntNotNull("treasureQueueNum", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
