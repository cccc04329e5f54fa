// Stand-in for DG.Tweening.Sequence (DOTween): a timeline of nested tweens and callbacks, played as one tween.
// Nested tweens start when the timeline reaches them; callbacks fire when it passes them going forward.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        internal struct Item
        {
            internal float at;
            internal Tween tween;
            internal TweenCallback callback;
        }

        internal readonly List<Item> items = new List<Item>();
        internal float lastStart;
        float lastPos = -1f;

        internal Sequence() { }

        internal Sequence Add(float at, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                // An inactive tween, one already nested or the sequence itself is skipped here
                // without any message, while DOTween logs a warning for an inactive or already
                // nested tween.
                if (!t.active || t.parent != null || t == this) return this;
                t.parent = this;
                lastStart = at;
                if (at + t.FullDuration > duration) duration = at + t.FullDuration;
            }
            else if (at > duration) duration = at;
            items.Add(new Item { at = at, tween = t, callback = callback });
            return this;
        }

        internal override void Startup() { }

        internal override void Render(float loopPos, bool backwards)
        {
            float p = backwards ? duration - loopPos : loopPos;
            bool mute = muted || quiet || backwards;
            if (p < lastPos) lastPos = -1f;
            // later tweens first, so rewinds leave each target at its earliest start value
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Tween t = items[i].tween;
                if (t != null && (t.started || t.elapsed > 0f) && p - items[i].at < t.elapsed - Epsilon) t.Rewind();
            }
            for (int i = 0; i < items.Count && active; i++)
            {
                Item it = items[i];
                if (it.tween == null)
                {
                    if (!mute && it.at > lastPos && it.at <= p) Fire(it.callback);
                }
                else if (p >= it.at)
                    it.tween.GotoLocal(System.Math.Min(p - it.at, it.tween.FullDuration), mute);
            }
            lastPos = backwards ? -1f : p;
        }

        internal override void Rewind()
        {
            base.Rewind();
            lastPos = -1f;
        }

        internal override void KillNow()
        {
            base.KillNow();
            foreach (Item it in items)
                if (it.tween != null) it.tween.KillNow();
        }
    }
}
