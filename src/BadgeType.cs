/// <summary>
/// The three parts of an alliance badge, in the order of the "shape,totem,colour" badge string.
/// </summary>
public enum BadgeType
{
    BACK,
    TOTEM,
    COLOR,
}
