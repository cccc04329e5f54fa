/*
 * Holds one union activity row: an id, the activity points needed and two reward amounts from the
 * main LitJson row, plus Title from the i18n row.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 联盟活跃度
    /// </summary>
    public sealed class UnionDaily : BaseConfig
    {
        public UnionDaily() { _init(null); _initI18n(null); }
        public UnionDaily(JsonData jsonData) { _init(jsonData); }
        public UnionDaily(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

		/// <summary>
		/// ID
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// 名称
		/// </summary>
		public string Title { get; private set; }

		/// <summary>
		/// 需要活跃值
		/// </summary>
		public int FinishPoint { get; private set; }

		/// <summary>
		/// 奖励旋涡科技经验
		/// </summary>
		public int VortexPoint { get; private set; }

		/// <summary>
		/// 奖励国宝能量
		/// </summary>
		public int BigGiftKeyEnergy { get; private set; }

		private void _init(JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// All three numbers are plain ints stored as read; nothing here compares FinishPoint
			// with a union's current points.
			FinishPoint = ConvertUtils.GetDictIntNotNull("finishPoint", jsonData);
			VortexPoint = ConvertUtils.GetDictIntNotNull("vortexPoint", jsonData);
			BigGiftKeyEnergy = ConvertUtils.GetDictIntNotNull("bigGiftKeyEnergy", jsonData);
		}

		private void _initI18n(JsonData jsonDataI18n)
		{
			// Title stays null when the one-argument constructor is used.
			Title = ConvertUtils.GetDictStringNotNull("title", jsonDataI18n);
        }
    }
}
