// Stand-in for DOTween's delegate types (DOTween): TweenCallback, and the getter/setter pair DOTween.To takes.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
