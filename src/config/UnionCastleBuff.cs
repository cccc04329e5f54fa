/*
 * Holds one fortress buff row, a string id and a float buff value, read once from a LitJson row
 * via ConvertUtils. The i18n step is empty, so every constructor fills the same two fields.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 要塞增幅
    /// </summary>
    public sealed class UnionCastleBuff : BaseConfig
    {
        public UnionCastleBuff() { _init(null); _initI18n(null); }
        public UnionCastleBuff(JsonData jsonData) { _init(jsonData); }
        public UnionCastleBuff(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

		/// <summary>
		/// ID
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// 增幅值
		/// </summary>
		public float BuffValue { get; private set; }

		private void _init(JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// A float value allows fractional amounts such as 0.1 to come through unrounded.
			BuffValue = ConvertUtils.GetDictFloatNotNull("buffValue", jsonData);
		}

		private void _initI18n(JsonData jsonDataI18n)
		{
        }
    }
}
