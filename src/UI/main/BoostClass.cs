namespace UI.main
{
    /**
     * 表示唯一性Boost的加成类型
     */
    public enum BoostClass
    {
        /// <summary>
        /// GOODS is 0, the value an unset BoostClass holds.
        /// </summary>
        GOODS,          // 物品表生成的加成
        KINGDOM,        // 国王（最高领主）产生的加成
        VASSAL_TITLE    // 附庸头衔生成的加成
    }
}
