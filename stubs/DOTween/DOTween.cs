// Stand-in for DG.Tweening.DOTween (DOTween): creates tweens and sequences and kills tweens by target.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // recycling and safe mode are accepted; headless tweens are never recycled and always run safe
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null)
        {
            // Returns null in this stub. DOTween's Init instead gives back a settings object so
            // that calls such as SetCapacity can be chained, and chaining on this result throws a
            // NullReferenceException.
            return null;
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new ValueTweener<int>(getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * (double)f));
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return new ValueTweener<long>(getter, setter, endValue, duration, (a, b, f) => (long)Math.Round(a + (b - a) * (double)f));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new ValueTweener<Vector2>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new ValueTweener<Color>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
        }

        // kills the running top-level tweens whose target is targetOrId (completing them first if asked)
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int killed = 0;
            foreach (Tween t in TweenDriver.tweens.ToArray())
            {
                // Matches only a tween's target, by reference. DOTween's Kill also matches tweens
                // whose id equals targetOrId.
                if (!t.active || t.parent != null || !ReferenceEquals(t.target, targetOrId)) continue;
                t.Kill(complete);
                killed++;
            }
            return killed;
        }
    }
}
