namespace UI.quest
{
    /// <summary>
    /// Resource slots of a timed-task award, used as indices from 0; the order is the order the
    /// rewards are listed. MAX is the slot count.
    /// </summary>
    public enum FOODTYPE
    {
        Exp,
        Food,
        Wood,
        Rock,
        Millet,
        Gem,
        UnionCoins,
        MAX,
    }
}
