// Stand-in for DG.Tweening.Tween (DOTween): base of tweeners and sequences. The driver advances it each frame over
// its delay and duration, through its loops (-1 = forever; Restart or Yoyo), firing its callbacks, and kills it on
// completion unless auto-kill is off. A tween inside a Sequence is advanced by the sequence instead.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal const float Epsilon = 1e-4f;

        public TweenCallback onComplete;
        // stored only: every ease runs linearly headless
        public float easeOvershootOrAmplitude;
        internal TweenCallback onUpdate, onStepComplete;
        internal object target;
        internal float delay, duration, delayLeft, position, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal bool active = true, playing = true, autoKill = true, started, isComplete;
        // muted: callbacks silenced by the parent sequence; quiet: this tween silences its children (Complete, rewind)
        internal bool muted, quiet;
        internal Sequence parent;

        internal Tween() { TweenDriver.Add(this); }

        // a tween's length inside a sequence; infinite loops count once there
        internal float FullDuration { get { return delay + duration * (loops < 0 ? 1 : Math.Max(loops, 1)); } }

        bool Backwards { get { return loopType == LoopType.Yoyo && completedLoops % 2 == 1; } }

        // safe mode: a tween whose engine-object target was destroyed is killed, not run
        internal bool TargetGone { get { UnityEngine.Object o = target as UnityEngine.Object; return !ReferenceEquals(o, null) && o == null; } }

        internal abstract void Startup();

        // puts the target at loopPos seconds into the current loop
        internal abstract void Render(float loopPos, bool backwards);

        internal void Advance(float dt)
        {
            if (!active || isComplete) return;
            elapsed += dt;
            if (delayLeft > 0f)
            {
                if (dt < delayLeft - Epsilon) { delayLeft -= dt; return; }
                dt = Math.Max(0f, dt - delayLeft);
                delayLeft = 0f;
            }
            if (!started) { started = true; Startup(); }
            position += dt;
            while (active && !isComplete)
            {
                if (position < duration - Epsilon)
                {
                    Render(position, Backwards);
                    Fire(onUpdate);
                    return;
                }
                float over = Math.Max(0f, position - duration);
                position = duration;
                Render(duration, Backwards);
                completedLoops++;
                Fire(onUpdate);
                Fire(onStepComplete);
                if (loops >= 0 && completedLoops >= Math.Max(loops, 1)) { Finish(); return; }
                // a callback that restarted, completed or killed the tween has taken over
                if (!active || isComplete || position != duration || duration <= 0f) return;
                position = over;
            }
        }

        // Complete(): straight to the end, sequence-internal callbacks silenced; infinite loops can't complete
        internal void CompleteNow()
        {
            if (!active || isComplete || loops < 0) return;
            delayLeft = 0f;
            if (!started) { started = true; Startup(); }
            completedLoops = Math.Max(loops, 1) - 1;
            position = duration;
            quiet = true;
            try { Render(duration, Backwards); }
            finally { quiet = false; }
            completedLoops++;
            Fire(onUpdate);
            Fire(onStepComplete);
            Finish();
        }

        void Finish()
        {
            isComplete = true;
            Fire(onComplete);
            if (autoKill && active && isComplete && parent == null) KillNow();
        }

        // back to the start (values included once started), keeping the play state
        internal virtual void Rewind()
        {
            if (started)
            {
                quiet = true;
                try { Render(0f, false); }
                finally { quiet = false; }
            }
            position = elapsed = 0f;
            completedLoops = 0;
            isComplete = false;
            delayLeft = delay;
        }

        // for a sequence: runs this nested tween to e seconds after its insertion point
        internal void GotoLocal(float e, bool mute)
        {
            muted = mute;
            try
            {
                if (e < elapsed - Epsilon) Rewind();
                Advance(Math.Max(0f, e - elapsed));
            }
            finally { muted = false; }
        }

        internal virtual void KillNow()
        {
            active = false;
            playing = false;
        }

        internal void Fire(TweenCallback callback)
        {
            if (callback == null || muted) return;
            try { callback(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e); }
        }
    }
}
