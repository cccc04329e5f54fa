/*
 * Holds a battle duration and an occupation time as two non-nullable ints, read from one JSON
 * object with GetDictIntNotNull and exposed as read-only properties.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class TempleOccupationTime : BaseConfig
    {
        public TempleOccupationTime()
        {
            _init(null);
            _initI18n(null);
        }

        public TempleOccupationTime(JsonData jsonData)
        {
            _init(jsonData);
        }

        public TempleOccupationTime(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 战斗持续时间
        public int BattleDuration { get; private set; }
        // 占领持续时间
        public int OccupationTime { get; private set; }

        /// <summary>
        /// Both values are stored as plain ints with no unit conversion, and nothing relates one to
        /// the other.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            BattleDuration = ConvertUtils.GetDictIntNotNull("battleDuration", jsonData);
            OccupationTime = ConvertUtils.GetDictIntNotNull("occupationTime", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
