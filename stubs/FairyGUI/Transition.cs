// Stand-in for FairyGUI.Transition (FairyGUI UI library): headless, a play completes after its delay plus
// a short fixed time per loop on Timers, then runs its callback; times -1 plays until Stop().
namespace FairyGUI
{
    public delegate void PlayCompleteCallback();

    public class Transition
    {
        internal const float LoopTime = 0.1f;

        public string name;
        bool _playing;
        PlayCompleteCallback _onComplete;

        internal Transition(string name) { this.name = name; }

        public bool playing { get { return _playing; } }

        public void Play() { Play(1, 0, null); }
        public void Play(PlayCompleteCallback onComplete) { Play(1, 0, onComplete); }
        public void PlayReverse(PlayCompleteCallback onComplete) { Play(1, 0, onComplete); }

        public void Play(int times, float delay, PlayCompleteCallback onComplete)
        {
            Stop();
            _playing = true;
            _onComplete = onComplete;
            if (times >= 0)
                Timers.inst.Add(delay + LoopTime * (times == 0 ? 1 : times), 1, OnTimer);
        }

        public void Stop()
        {
            if (!_playing) return;
            _playing = false;
            _onComplete = null;
            Timers.inst.Remove(OnTimer);
        }

        void OnTimer(object param)
        {
            var cb = _onComplete;
            _playing = false;
            _onComplete = null;
            if (cb != null) cb();
        }

        // keyframe edits have nothing to act on headless
        public void SetValue(string label, params object[] values) { }
        public void SetDuration(string label, float value) { }
        public void SetTarget(string label, GObject newTarget) { }
    }
}
