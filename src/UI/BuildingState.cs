namespace UI
{
    /// <summary>
    /// State of a city building as its name plate and menu show it; not the server's
    /// Building.BuildingState. NONE is 0, so a default value means no state is set.
    /// </summary>
    public enum BuildingState
    {
        NONE,
        IDLE,
        QUEUE,
        UPGRADING,
        COLLECTABLE,
        LOCK,
        TIMETICK,
    }
}
