/*
 * Three roles numbered 0 to 2; UNION_LEADER is the default value.
 */
namespace UI.union
{
    /**
     * 鉴别当前玩家是联盟的什么角色
     */
    public enum WhoCheck
    {
        UNION_LEADER,
        UNION_MEMBER,
        UNION_OTHER
    }
}
