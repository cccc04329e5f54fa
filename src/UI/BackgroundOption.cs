namespace UI
{
    /***UI对应的背景类型
        NORMAL 普通界面
        WINDOW 小窗口
        DIAMOND 钻石花费弹出框
        BUILD 建筑弹出框
        RESOURCE 资源花费弹出框
        NONE 不使用popup统一的背景
        MOVING 用于移动UI的情况
        */
    public enum BackgroundOption
    {
        /// <summary>
        /// NORMAL is 0, so an unset option gives the normal background.
        /// </summary>
        NORMAL,
        WINDOW,
        DIAMOND,
        BUILD,
        RESOURCE,
        NONE,
        MOVING
    }
}
