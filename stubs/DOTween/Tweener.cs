// Stand-in for DG.Tweening.Tweener (DOTween): a tween of one value from its start (read when the tween starts)
// to its end value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal Tweener() { }

        // new start and end values (and duration if > 0); goes back to the start, delay done, without pausing
        public abstract Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1);
    }
}
