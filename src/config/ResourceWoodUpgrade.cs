/*
 * Wood counterpart of ResourceRockUpgrade: holds a float wood production rate and an integer power
 * score, each read from one JSON object with the NotNull helpers and exposed through read-only
 * properties.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class ResourceWoodUpgrade : BaseConfig
    {
        public ResourceWoodUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public ResourceWoodUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public ResourceWoodUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 木头产量
        public float WoodProduceRate { get; private set; }
        // 军衔积分
        public int Power { get; private set; }

        private void _init(JsonData jsonData)
        {
            // Only the rate key differs from the rock record; "power" is read identically in both.
            WoodProduceRate = ConvertUtils.GetDictFloatNotNull("woodProduceRate", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
