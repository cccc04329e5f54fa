/**
 * 布局模式，包含特殊模式下的特殊状态标识
 */
public enum PlaceMode
{
    /// <summary>
    /// NONE is 0, so a default PlaceMode means not in placement mode.
    /// </summary>
    NONE,           // 非布局模式
    TRANSFER,       // 迁城布局
    UNION_CASTLE,   // 联盟要塞布局
    UNION_VORTEX    // 联盟虚空之井布局
}
