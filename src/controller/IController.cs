namespace controller
{
    /// <summary>
    /// Marks the controllers that ControllerManager creates and keeps; BaseController implements it.
    /// </summary>
    public interface IController
    {
    }
}
