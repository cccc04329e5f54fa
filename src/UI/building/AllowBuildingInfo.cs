/*
 * Holds one buildable entry; as a struct it is copied on assignment, so editing a copy leaves the
 * source unchanged.
 */
namespace UI.building
{
    /**
     * 建造列表中建筑数据，UI轮询时用到
     */
    public struct AllowBuildingInfo
    {
        public string bid;          // 可以建造的建筑
        public bool canBuild;       // 是否有可建造的名额
        public string requireBid;   // 需要已存在的前提建筑
        public int requireLevel;    // 前提建筑的等级
    }
}
