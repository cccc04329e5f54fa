namespace UI
{
    /**
     * 警报的类型
     */
    public enum AlertType
    {
        /// <summary>
        /// ATTACK is 0, so a default AlertType reads as an attack.
        /// </summary>
        ATTACK,         // 进攻
        CONFLICT,       // 冲突
        SCOUT,          // 侦察
        TRANSPORT,      // 运输
        REINFORCE,      // 增援
        RALLY,          // 集结
        RALLY_MARCH     // 集结行军
    }
}
