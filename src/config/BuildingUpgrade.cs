/*
 * Holds the cost and prerequisites of one building upgrade step, read once from a LitJson row
 * through ConvertUtils. The four resource amounts and the duration go through the NotNull int
 * helper. The four condition strings go through plain GetDictString and are stored raw and
 * unparsed.
 */
using LitJson;

namespace config
{
    /// <summary>
    /// 建筑升级表
    /// </summary>
    public sealed class BuildingUpgrade : BaseConfig
    {
        /// <summary>
        /// The parameterless form passes null to both init methods. The i18n step has nothing to
        /// set here, so every constructor ends with the same fields filled.
        /// </summary>
        public BuildingUpgrade() { _init(null); _initI18n(null); }
        public BuildingUpgrade(JsonData jsonData) { _init(jsonData); }
        public BuildingUpgrade(JsonData jsonData, JsonData jsonDataI18n) { _init(jsonData); _initI18n(jsonDataI18n); }

        /// <summary>
        /// 木
        /// </summary>
        public int Wood { get; private set; }

        /// <summary>
        /// 石
        /// </summary>
        public int Rock { get; private set; }

        /// <summary>
        /// 铁矿石
        /// </summary>
        public int Iron { get; private set; }

        /// <summary>
        /// 食物
        /// </summary>
        public int Food { get; private set; }

        /// <summary>
        /// 升级时间(单位:秒)
        /// </summary>
        public int Time { get; private set; }

        /// <summary>
        /// 建筑条件(前置建筑要至少升级过的: b1-k1,b2-k2,b3-k3,b4-k4)
        /// </summary>
        public string BuildingConds { get; private set; }

        /// <summary>
        /// 建筑条件(前置建筑要至少在升级过的这一级上面: b1-k1,b2-k2,b3-k3,b4-k4)
        /// </summary>
        public string BuildingLevelConds { get; private set; }
        
        /// <summary>
        /// 物品条件
        /// </summary>
        public string GoodsConds { get; private set; }

        /// <summary>
        /// 物品数量
        /// </summary>
        public string GoodsNumConds { get; private set; }

        private void _init(JsonData jsonData)
        {
            Wood = ConvertUtils.GetDictIntNotNull("wood", jsonData);
            Rock = ConvertUtils.GetDictIntNotNull("rock", jsonData);
            Iron = ConvertUtils.GetDictIntNotNull("iron", jsonData);
            Food = ConvertUtils.GetDictIntNotNull("food", jsonData);
            Time = ConvertUtils.GetDictIntNotNull("time", jsonData);
            // Condition strings are kept as raw text, such as the b1-k1,b2-k2 form named in their
            // doc comments. Nothing here splits or validates them, so that work falls to whatever
            // code reads these properties.
            BuildingConds = ConvertUtils.GetDictString("buildingConds", jsonData);
            BuildingLevelConds = ConvertUtils.GetDictString("buildingLevelConds", jsonData);
            GoodsConds = ConvertUtils.GetDictString("goodsConds", jsonData);
            GoodsNumConds = ConvertUtils.GetDictString("goodsNumConds", jsonData);
		}

        private void _initI18n(JsonData jsonDataI18n)
        {
		}
    }
}
