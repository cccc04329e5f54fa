/*
 * Keeps a bag screen's remembered tab type, goods type, two indices and scroll position. The
 * constructor sets the starting values, and Save overwrites all five fields at once.
 */
namespace data
{
public class BagSelectMemory
{
    /// <summary>
    /// 页签类型
    /// </summary>
    public string tabType;

    /// <summary>
    /// 物品类型
    /// </summary>
    public string goodsType;

    /// <summary>
    /// 选择类型
    /// </summary>
    public int startIndex;

    /// <summary>
    /// 当前可视区域第一个宝物的index
    /// </summary>
    public int subIndex;

    /// <summary>
    /// 坐标Y
    /// </summary>
    public float scrollPos;


    public BagSelectMemory()
    {
        tabType = "bag";
        goodsType = "special";
        // Both indices start at -1, which lies outside any list index, and scrollPos starts at 0.
        startIndex = -1;
        subIndex = -1;
        scrollPos = 0;
    }

    /// <summary>
    /// Save does no partial update, so callers must pass the current values of any fields they want
    /// to keep.
    /// </summary>
    public void Save(string tabType, string goodsType, int startIndex, int subIndex, float scrollPos)
    {
        this.tabType = tabType;
        this.goodsType = goodsType;
        this.startIndex = startIndex;
        this.subIndex = subIndex;
        this.scrollPos = scrollPos;
    }
}
}
