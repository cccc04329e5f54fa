namespace UI
{
    /**
     * 购买并使用的类型
     */
    public enum BuyAndUseType
    {
        /// <summary>
        /// SPEEDUP_IDENTIFY is 0 and therefore the default value.
        /// </summary>
        SPEEDUP_IDENTIFY,       // 加速物品鉴定
        NORMAL_CALL_HERO,       // 普通召唤英雄
        ADVANCE_CALL_HERO,      // 高级召唤英雄
        TEN_ADVANCE_CALL_HERO   // 十次高级召唤英雄
    }
}
