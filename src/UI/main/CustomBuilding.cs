/*
 * Value type carrying a building's server id, its type id, the diamond cost to speed it up and two
 * flags; copies are independent, so setting canBuild on a copy leaves the original unchanged.
 */
namespace UI.main
{
    /**
     * 城内建筑
     * 把服务器返回的数据或者gamedata提取出来的数据转换成CityBuildingProxy的数据格式
     */
    public struct CustomBuilding
    {
        public string bid;          // 服务器返回的建筑Id
        public int buildingId;      // 建筑类型Id
        public int needDiamond;     // 通过钻石加速建造的费用
        public bool canFree;        // 该建筑是否正在进行免费建造或升级(canFree为真时，可以免费加速升级)
        public bool canBuild;       // 创建出的对象是否可以进行建造，建造到城市中（根据城点和资源）
    }
}
