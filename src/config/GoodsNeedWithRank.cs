/*
 * Stores per-rank goods amounts read from JSON: a maximum rank plus poison and immigrant counts,
 * each a non-nullable int. Instances cannot change after construction because all setters are
 * private and only _init assigns them.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class GoodsNeedWithRank : BaseConfig
    {
        public GoodsNeedWithRank()
        {
            _init(null);
            _initI18n(null);
        }

        public GoodsNeedWithRank(JsonData jsonData)
        {
            _init(jsonData);
        }

        public GoodsNeedWithRank(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 最大等级
        public int MaxRank { get; private set; }
        // 毒药数量
        public int Poison { get; private set; }
        // 移民证数量
        public int Immigrant { get; private set; }

        /// <summary>
        /// The three reads are independent, and none of them uses a value set earlier in this
        /// method.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            MaxRank = ConvertUtils.GetDictIntNotNull("maxRank", jsonData);
            Poison = ConvertUtils.GetDictIntNotNull("poison", jsonData);
            Immigrant = ConvertUtils.GetDictIntNotNull("immigrant", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
