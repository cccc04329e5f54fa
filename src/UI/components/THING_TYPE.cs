namespace UI.components
{
    /**
     * 枚举物品的类型，与机链中的叫法保持一致
     */
    public enum THING_TYPE
    {
        /// <summary>
        /// NONE is 0, so an unset THING_TYPE reads as no type.
        /// </summary>
        NONE,           // 默认值

        RESOURCE,       // 含金木、粮食，瓦斯
        HERO,           // 英雄
        HERO_FRAGMENT,  // 英雄强化石
        GOODS,          // 物品
        MATERIAL,       // 原料
        GEM,            // 宝石
        TREASURE,        // 藏宝图
        UNION_GIFT      // 联盟礼物
    }
}
