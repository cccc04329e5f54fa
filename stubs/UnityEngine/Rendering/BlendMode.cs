// Stand-in for UnityEngine.Rendering.BlendMode (Unity engine): blend factors, used only as values headless.
namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero, One
    }
}
