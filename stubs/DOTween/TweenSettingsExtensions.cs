// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween): chained settings and callbacks of a tween, and the
// building of a Sequence. Delay and loops only take effect before the tween starts, as in DOTween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t) where T : Tween { return SetAutoKill(t, true); }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started) t.delay = t.delayLeft = delay;
            return t;
        }

        // every ease runs linearly headless
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // Stores loops exactly as given, whereas DOTween turns 0 into 1 and any value below -1
            // into -1.
            if (t != null && !t.started) t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.started) { t.loops = loops; t.loopType = loopType; }
            return t;
        }

        // nothing is recycled headless
        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween { return t; }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null) t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStepComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) { return s.Add(s.duration, t, null); }

        public static Sequence Join(this Sequence s, Tween t) { return s.Add(s.lastStart, t, null); }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { return s.Add(s.duration, null, callback); }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            // Grows the duration even on a sequence that has already started, and throws on a null
            // sequence. DOTween checks both cases and returns the sequence unchanged.
            s.duration += interval;
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            return s.Add(atPosition, null, callback);
        }
    }
}
