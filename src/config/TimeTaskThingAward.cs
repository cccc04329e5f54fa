/*
 * Holds one timed item reward row: a thing id, a type documented as one of the TYPE_ constants, a
 * float probability and a required castle level. All four are read once from a LitJson row via
 * ConvertUtils.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 定时奖励,物品奖励
    /// </summary>
    public sealed class TimeTaskThingAward : BaseConfig
    {
        public TimeTaskThingAward() { _init(null); _initI18n(null); }
        public TimeTaskThingAward(JsonData jsonData) { _init(jsonData); }
        public TimeTaskThingAward(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        #region 类型 TYPE
        /// <summary>
        /// 游戏道具
        /// </summary>
        public const string TYPE_INTERIOR = "interior";

        /// <summary>
        /// 联盟战旗
        /// </summary>
        public const string TYPE_UNION = "union";
        #endregion

        /// <summary>
        /// 物品id，thing表的ID
        /// </summary>
        public string ThingId { get; private set; }

        /// <summary>
        /// 物品类型
        /// One of TYPE_XXX
        /// </summary>
        public string Type { get; private set; }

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
            // ThingId alone uses plain GetDictString rather than the NotNull helper used for the
            // other fields.
            ThingId = ConvertUtils.GetDictString("thingId", jsonData);
            // Type is stored as read; nothing here checks it against TYPE_INTERIOR or TYPE_UNION.
            Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
            Probability = ConvertUtils.GetDictFloatNotNull("probability", jsonData);
            NeedCastleLevel = ConvertUtils.GetDictIntNotNull("needCastleLevel", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
