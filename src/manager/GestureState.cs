namespace manager
{
    /**
    * 记录手势的状态，方便管理
    */
    public enum GestureState
    {
        /// <summary>
        /// POSSIBLE is 0, the starting value of an unset state.
        /// </summary>
        POSSIBLE,   // 可使用
        BEGAN,      // 开始进行
        EXECUTING,  // 正在进行中
        ENDED       // 已结束
    }
}
