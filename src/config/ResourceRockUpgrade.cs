/*
 * Reads a stone production rate as a float and a power score as an int from one JSON object.
 * ResourceWoodUpgrade has the same shape, with a wood rate in place of the stone rate. Both values
 * are fixed once a constructor returns.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class ResourceRockUpgrade : BaseConfig
    {
        public ResourceRockUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public ResourceRockUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public ResourceRockUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 石料产量
        public float RockProduceRate { get; private set; }
        // 军衔积分
        public int Power { get; private set; }

        private void _init(JsonData jsonData)
        {
            // RockProduceRate is a float, so a fractional rate such as 0.5 is kept as 0.5 rather
            // than 0.
            RockProduceRate = ConvertUtils.GetDictFloatNotNull("rockProduceRate", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
