/*
 * Stores two float coefficients, "expRate" and "resourceRate", read from one JSON object. Values
 * are kept as read, and this class applies them to nothing itself.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class TimeTaskCastleLevelRate : BaseConfig
    {
        public TimeTaskCastleLevelRate()
        {
            _init(null);
            _initI18n(null);
        }

        public TimeTaskCastleLevelRate(JsonData jsonData)
        {
            _init(jsonData);
        }

        public TimeTaskCastleLevelRate(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 经验获取系数
        public float ExpRate { get; private set; }
        // 资源获取系数
        public float ResourceRate { get; private set; }

        /// <summary>
        /// Both reads are floats, so a stored rate of 1.5 loads as 1.5f rather than being truncated
        /// to 1.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            ExpRate = ConvertUtils.GetDictFloatNotNull("expRate", jsonData);
            ResourceRate = ConvertUtils.GetDictFloatNotNull("resourceRate", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
