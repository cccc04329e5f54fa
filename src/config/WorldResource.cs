/*
 * Holds the amount and collection speed of one world resource point as two non-nullable ints read
 * from JSON and exposed as read-only properties.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class WorldResource : BaseConfig
    {
        public WorldResource()
        {
            _init(null);
            _initI18n(null);
        }

        public WorldResource(JsonData jsonData)
        {
            _init(jsonData);
        }

        public WorldResource(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 资源数量
        public int Number { get; private set; }
        // 采集速度
        public int CollectSpeed { get; private set; }

        /// <summary>
        /// Both reads use GetDictIntNotNull, and no derived value such as a total collection time
        /// is stored.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
            CollectSpeed = ConvertUtils.GetDictIntNotNull("collectSpeed", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
