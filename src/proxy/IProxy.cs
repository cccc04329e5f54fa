namespace proxy
{
    /// <summary>
    /// Marks the data proxies that ControllerManager creates and keeps; BaseProxy implements it.
    /// </summary>
    public interface IProxy
    {
    }
}
