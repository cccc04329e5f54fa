/// <summary>
/// Soldier type ids as the config Soldier table writes them; constants so they can be switch
/// cases on a type string.
/// </summary>
public static class SoldierType
{
    public const string INFANTRY = "infantry";
    public const string CAVALRY = "cavalry";
    public const string MASTER = "master";
    public const string SIEGE = "siege";
}
