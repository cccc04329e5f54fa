/*
 * Stores one building id and a counter that AddFreeCount raises by one and ResetFreeCount returns
 * to zero; both start at zero.
 */
using data;
using nornera.proto;

namespace data
{
public class BuildingJump
{
    public int buildingId;//建筑id
    public int freeCount;//免费拉回几次

    //构建函数
    public BuildingJump()
    {
        buildingId = 0;
        freeCount = 0;
    }

    public void ResetFreeCount()
    {
        freeCount = 0;
    }

    public void AddFreeCount()
    {
        freeCount++;
    }

    public void SetBuildingId(int id)
    {
        buildingId = id;
    }
}
}
