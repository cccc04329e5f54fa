namespace UI.watchtower
{
    /**
     * 通过表中配置的Unlock字段来确定传入界面的参数是什么，标识符与配置文件里的一致
     * 通过这个参数的不同，切换不同的数据导入方式，也可以用多态优化
     */
    public enum Unlock
    {
        SOLDIER,            // 士兵类型
        TROOP_TIME,         // 队列时间
        HERO,               // 英雄容量
        DRAGON,             // 龙数量
        DRAGON_DETAIL,      // 某个龙的数据显示
        BUFF,               // 能力提升
        /// <summary>
        /// NONE is last at 6, so a default Unlock is SOLDIER, not NONE.
        /// </summary>
        NONE                // 默认值，无界面
    }
}
