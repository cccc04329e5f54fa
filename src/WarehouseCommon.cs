/*
 * Lazily created shared instance computing warehouse values from its built level;
 * TotalTreasureQueues reads the treasure queue count for level n from upgrade entry n-1 and
 * returns 0 when the level is below 1 or beyond the upgrade table.
 */
using config;

public class WarehouseCommon
{
    private static WarehouseCommon _instance;

    public WarehouseCommon()
    {

    }

    public static WarehouseCommon Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WarehouseCommon();
            }
            return _instance;
        }
    }

    // 宝库可用的宝藏队列
    public int TotalTreasureQueues()
    {
        int totalQueueNum = 0;

        string buildingId = Config.Inst.BuildingIds.WarehouseId;
        int buildingLevel = BuildingCommon.Inst.GetBuildingMaxLevel(buildingId);
        int buildingMaxLevel = BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(buildingId);

        if (buildingLevel > 0 && buildingLevel <= buildingMaxLevel)
        {
            totalQueueNum += Config.Inst.WarehouseUpgradeList[buildingLevel - 1].TreasureQueueNum;
        }

        return totalQueueNum;
    }
}
