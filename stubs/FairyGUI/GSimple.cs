// Stand-in for FairyGUI's leaf objects GImage, GGraph, GGroup and GMovieClip (FairyGUI UI library):
// state only; a movie clip set to a finite play count ends after a short fixed time on Timers.
using UnityEngine;

namespace FairyGUI
{
    public class GImage : GObject
    {
        public float fillAmount = 1;
        public bool fillClockwise = true;
        public FlipType flip;
        public NTexture texture;
    }

    public class GGraph : GObject
    {
        public Color color;

        public void DrawRect(float aWidth, float aHeight, int lineSize, Color lineColor, Color fillColor)
        {
            SetSize(aWidth, aHeight);
            color = fillColor;
        }

        /// <summary>Replaces the native object; displayObject then returns it (e.g. a GoWrapper).</summary>
        public void SetNativeObject(DisplayObject obj) { SetDisplayObject(obj); }
    }

    public class GGroup : GObject
    {
        public void EnsureBoundsCorrect() { }
    }

    public class GMovieClip : GObject
    {
        bool _playing = true;
        int _times;
        EventListener _onPlayEnd;

        public EventListener onPlayEnd { get { return _onPlayEnd ?? (_onPlayEnd = new EventListener(this)); } }

        public bool playing
        {
            get { return _playing; }
            set
            {
                _playing = value;
                if (value && _times > 0) Timers.inst.Add(Transition.LoopTime * _times, 1, OnPlayEnd);
                else Timers.inst.Remove(OnPlayEnd);
            }
        }

        /// <summary>times 0 loops forever; a finite count fires onPlayEnd once it has played.</summary>
        public void SetPlaySettings(int start, int end, int times, int endAt)
        {
            _times = times;
            playing = _playing;
        }

        void OnPlayEnd(object param)
        {
            _playing = false;
            if (_onPlayEnd != null) _onPlayEnd.Call();
        }
    }
}
