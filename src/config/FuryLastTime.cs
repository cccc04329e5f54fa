/*
 * Holds a minimum castle level, a maximum castle level and a duration value, all read as
 * non-nullable ints from one JSON object. Whether the level bounds are inclusive is not decided in
 * this class.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class FuryLastTime : BaseConfig
    {
        public FuryLastTime()
        {
            _init(null);
            _initI18n(null);
        }

        public FuryLastTime(JsonData jsonData)
        {
            _init(jsonData);
        }

        public FuryLastTime(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 城堡最低等级
        public int MinCastleLevel { get; private set; }
        // 城堡最高等级
        public int MaxCastleLevel { get; private set; }
        // 持续时间
        public int LastTime { get; private set; }

        /// <summary>
        /// No check enforces MinCastleLevel &lt;= MaxCastleLevel, so the values are stored exactly
        /// as read, even if reversed.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            MinCastleLevel = ConvertUtils.GetDictIntNotNull("minCastleLevel", jsonData);
            MaxCastleLevel = ConvertUtils.GetDictIntNotNull("maxCastleLevel", jsonData);
            // LastTime is a plain int, and no unit conversion happens here.
            LastTime = ConvertUtils.GetDictIntNotNull("lastTime", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
