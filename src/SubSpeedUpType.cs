/// <summary>
/// 刷新加速入口中的子类型
/// </summary>
public enum SubSpeedUpType
{
    /// <summary>
    /// NONE is 0, so an unset subtype defaults to no subtype.
    /// </summary>
    NONE,

    FORGE,      // 锻造
    TIME_TASK,  // 限时任务
    IDENTIFY,   // 物品鉴定
}
