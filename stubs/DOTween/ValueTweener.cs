// Stand-in for DOTween's typed tweener core (DOTween, internal here): reads the start through the getter when the
// tween starts and writes the interpolated value through the setter each frame; the end value is exact.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T start, end;
        bool startSet;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            end = endValue;
            this.duration = duration;
        }

        internal override void Startup()
        {
            if (!startSet) start = getter();
            startSet = true;
        }

        internal override void Render(float loopPos, bool backwards)
        {
            if (TargetGone) return;
            float f = duration > 0f ? Math.Min(1f, loopPos / duration) : 1f;
            if (backwards) f = 1f - f;
            setter(f >= 1f ? end : f <= 0f ? start : lerp(start, end, f));
        }

        public override Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1)
        {
            start = Value(newStartValue);
            end = Value(newEndValue);
            startSet = true;
            if (newDuration > 0f) duration = newDuration;
            Rewind();
            delayLeft = 0f;
            return this;
        }

        static T Value(object v) { return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T)); }
    }
}
