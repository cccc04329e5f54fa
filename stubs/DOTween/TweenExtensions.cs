// Stand-in for DG.Tweening.TweenExtensions (DOTween): control of a created tween. Calls on a killed tween, or on
// one nested in a Sequence, do nothing.
namespace DG.Tweening
{
    /// <summary>
    /// Kill with complete set finishes the tween before killing it; Restart sets any new delay,
    /// rewinds, clears the delay if asked, then plays.
    /// </summary>
    public static class TweenExtensions
    {
        public static void Complete(this Tween t)
        {
            if (Usable(t)) t.CompleteNow();
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.playing && !t.isComplete;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (!Usable(t)) return;
            if (complete) t.CompleteNow();
            if (t.active) t.KillNow();
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (Usable(t)) t.playing = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (Usable(t)) t.playing = true;
            return t;
        }

        public static void PlayForward(this Tween t)
        {
            if (Usable(t)) t.playing = true;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (!Usable(t)) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.Rewind();
            if (!includeDelay) t.delayLeft = 0f;
            t.playing = true;
        }

        static bool Usable(Tween t) { return t != null && t.active && t.parent == null; }
    }
}
