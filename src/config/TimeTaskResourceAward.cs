/*
 * Holds one timed resource reward row: seven int amounts (experience, four base resources, crystal
 * and union coins), a float probability and a required castle level. All are read once from a
 * LitJson row via ConvertUtils NotNull helpers, and the i18n step sets nothing.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 定时奖励,资源奖励
    /// </summary>
    public sealed class TimeTaskResourceAward : BaseConfig
    {
        /// <summary>
        /// All three constructors end with the same fields set, since _initI18n is empty.
        /// </summary>
        public TimeTaskResourceAward() { _init(null); _initI18n(null); }
        public TimeTaskResourceAward(JsonData jsonData) { _init(jsonData); }
        public TimeTaskResourceAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 经验
        /// </summary>
        public int Exp { get; private set; }

        /// <summary>
        /// 木材
        /// </summary>
        public int Wood { get; private set; }

        /// <summary>
        /// 石料
        /// </summary>
        public int Rock { get; private set; }

        /// <summary>
        /// 铁矿
        /// </summary>
        public int Iron { get; private set; }

        /// <summary>
        /// 粮食
        /// </summary>
        public int Food { get; private set; }

        /// <summary>
        /// 秘银
        /// </summary>
        public int Crystal { get; private set; }

        /// <summary>
        /// 联盟贡献值
        /// </summary>
        public int UnionCoins { get; private set; }

        /// <summary>
        /// 几率
        /// </summary>
        public float Probability { get; private set; }

        /// <summary>
        /// 城堡等级
        /// </summary>
        public int NeedCastleLevel { get; private set; }

        private void _init(JsonData jsonData)
        {
            Exp = ConvertUtils.GetDictIntNotNull("exp", jsonData);
            Wood = ConvertUtils.GetDictIntNotNull("wood", jsonData);
            Rock = ConvertUtils.GetDictIntNotNull("rock", jsonData);
            Iron = ConvertUtils.GetDictIntNotNull("iron", jsonData);
            Food = ConvertUtils.GetDictIntNotNull("food", jsonData);
            Crystal = ConvertUtils.GetDictIntNotNull("crystal", jsonData);
            UnionCoins = ConvertUtils.GetDictIntNotNull("unionCoins", jsonData);
            // Probability is a float stored as given. This class does not check its range, or
            // whether the probabilities across rows add up to any total.
            Probability = ConvertUtils.GetDictFloatNotNull("probability", jsonData);
            // NeedCastleLevel is kept for callers to compare against a castle level; no comparison
            // happens here.
            NeedCastleLevel = ConvertUtils.GetDictIntNotNull("needCastleLevel", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
