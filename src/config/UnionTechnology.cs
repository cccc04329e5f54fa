/*
 * Holds one union technology row: an id, an unlock stage, buff text and a recommend level from the
 * main LitJson row, with Name and Description from the i18n row.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 联盟科技
    /// </summary>
    public sealed class UnionTechnology : BaseConfig
    {
        public UnionTechnology() { _init(null); _initI18n(null); }
        public UnionTechnology(JsonData jsonData) { _init(jsonData); }
        public UnionTechnology(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

		/// <summary>
		/// ID
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// 名称
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// 解锁等级
		/// </summary>
		public int Stage { get; private set; }

		/// <summary>
		/// 效果
		/// </summary>
		public string Buff { get; private set; }

		/// <summary>
		/// 描述
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// 推荐等级
		/// </summary>
		public int DefaultRecommend { get; private set; }

		private void _init(JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Stage = ConvertUtils.GetDictIntNotNull("stage", jsonData);
			// Buff uses plain GetDictString, unlike the NotNull helpers used for Id, Stage and
			// DefaultRecommend.
			Buff = ConvertUtils.GetDictString("buff", jsonData);
			DefaultRecommend = ConvertUtils.GetDictIntNotNull("defaultRecommend", jsonData);
		}

		/// <summary>
		/// Name uses the NotNull helper and Description the plain one. With the one-argument
		/// constructor neither runs, and both stay null.
		/// </summary>
		private void _initI18n(JsonData jsonDataI18n)
		{
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
			Description = ConvertUtils.GetDictString("description", jsonDataI18n);
        }
    }
}
