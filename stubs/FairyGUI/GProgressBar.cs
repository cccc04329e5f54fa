// Stand-in for FairyGUI.GProgressBar (FairyGUI UI library): value/max with the "title" child showing
// the percentage and the "bar" child sized to it; TweenValue/DoTweenValue are DOTween tweens on this bar.
using System;
using DG.Tweening;

namespace FairyGUI
{
    public class GProgressBar : GComponent
    {
        double _value, _max = 100, _min;
        float _barMaxWidth = -1;

        public double value { get { return _value; } set { _value = value; Update(); } }
        public double max { get { return _max; } set { _max = value; Update(); } }

        /// <summary>FairyGUI's own tween of the value, killed by GTween.Kill(bar).</summary>
        public Tweener TweenValue(double endValue, float duration) { return DoTweenValue(endValue, duration); }

        public Tweener DoTweenValue(double endValue, float duration)
        {
            return DOTween.To(() => (float)value, v => value = v, (float)endValue, duration).SetTarget(this);
        }

        void Update()
        {
            double range = _max - _min;
            double percent = range > 0 ? Math.Min(Math.Max((_value - _min) / range, 0), 1) : 0;
            var title = GetChild("title");
            if (title != null) title.text = Math.Round(percent * 100) + "%";
            var bar = GetChild("bar");
            if (bar != null)
            {
                if (_barMaxWidth < 0) _barMaxWidth = bar.width;
                bar.width = (float)(_barMaxWidth * percent);
            }
        }
    }
}
