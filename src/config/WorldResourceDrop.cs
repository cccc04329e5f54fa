/*
 * Maps a level to a dropped item id and a drop rate. Level and rate are non-nullable ints, while
 * the jewelry string is read without the NotNull helper.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class WorldResourceDrop : BaseConfig
    {
        public WorldResourceDrop()
        {
            _init(null);
            _initI18n(null);
        }

        public WorldResourceDrop(JsonData jsonData)
        {
            _init(jsonData);
        }

        public WorldResourceDrop(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 等级
        public int Level { get; private set; }
        // 掉落宝物
        public string Jewelry { get; private set; }
        // 掉落几率
        public int Rate { get; private set; }

        private void _init(JsonData jsonData)
        {
            Level = ConvertUtils.GetDictIntNotNull("level", jsonData);
            // Jewelry uses GetDictString, unlike the two int fields around it.
            Jewelry = ConvertUtils.GetDictString("jewelry", jsonData);
            // Rate is an int, so its scale is fixed by the JSON data rather than by this class.
            Rate = ConvertUtils.GetDictIntNotNull("rate", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
