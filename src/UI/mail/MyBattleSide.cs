/*
 * Values run 0 to 4 in order; ATTACK_LEADER is 0 and the default.
 */
namespace UI.mail
{
    /**
     * 玩家阵营，类型沿用了服务端的约定，但在客户端要转换成整数表示，以方便进行逻辑比较
     */
    public enum MyBattleSide
    {
        ATTACK_LEADER,
        DEFEND_LEADER,
        ATTACKER,
        DEFENDER,
        NEUTRAL
    }
}
