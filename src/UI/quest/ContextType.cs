namespace UI.quest
{
    /**
     * 抽象出的任务类型，用于分类任务
     */
    public enum ContextType
    {
        /// <summary>
        /// Implicit values run from UPGRADE_BUILDING 0 to UPGRADE_ARMOR_OR_FUSE_GEM 10; appending
        /// new members keeps existing values stable.
        /// </summary>
        UPGRADE_BUILDING,       // 建筑升级的任务
        UPGRADE_TECHNIC,        // 科技升级或研究的任务
        TRAIN_SOLDIER,          // 训练士兵的任务
        FORMATION_SET,          // 设置部队阵型
        APPOINT_HERO,           // 任命英雄
        HEALING,                // 治疗士兵
        GET_AFK_AWARD,          // 领取挂机收益
        FUSE_OR_DIGG_TREASURE,  // 合成或者挖掘宝藏
        TRANSPORT,              // 派发运输
        FORGE_ARMOR,            // 锻造类型的任务
        UPGRADE_ARMOR_OR_FUSE_GEM,// 装备升级或者宝石合成的任务
    }
}
