namespace UI
{
    /**
     * 消费确认弹出框对消费类型的分类，用途之一是生成消费确认弹框的标题
     */
    public enum CostConfirmType
    {
        /// <summary>
        /// DEFAULT is 0, the value an unset field holds.
        /// </summary>
        DEFAULT,    // 默认
        BUY,        // 建造
        UPGRADE,    // 升级
        RESEARCH,   // 研究
        TRAIN,      // 训练
        HEAL,       // 伤兵治疗
        FORGE,      // 锻造
        DONATE      // 联盟捐赠
    }
}
