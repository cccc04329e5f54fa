// Stand-in for FairyGUI.ScrollPane (FairyGUI UI library): headless the content always fits the view, so
// positions stay 0; commands that move the view fire onScroll/onScrollEnd only when the position changes. A looping
// list (a carousel) scrolls left and right by whole items.
namespace FairyGUI
{
    public class ScrollPane
    {
        readonly GComponent _owner;
        float _posX, _posY;
        EventListener _onScroll, _onScrollEnd, _onPullUpRelease;

        public bool touchEffect = true;
        public float decelerationRate;
        public float scrollStep;
        public bool mouseWheelEnabled = true;

        internal ScrollPane(GComponent owner) { _owner = owner; }

        public EventListener onScroll { get { return _onScroll ?? (_onScroll = new EventListener(_owner)); } }
        public EventListener onScrollEnd { get { return _onScrollEnd ?? (_onScrollEnd = new EventListener(_owner)); } }
        public EventListener onPullUpRelease { get { return _onPullUpRelease ?? (_onPullUpRelease = new EventListener(_owner)); } }

        public float viewWidth { get { return _owner.width; } }
        public float viewHeight { get { return _owner.height; } }
        public float posX { get { return _posX; } }
        public float posY { get { return _posY; } }
        public float scrollingPosX { get { return _posX; } }
        public float scrollingPosY { get { return _posY; } }
        public float percX { get { return 0; } }
        public float percY { get { return 0; } }
        public bool isBottomMost { get { return true; } }
        public GScrollBar vtScrollBar { get { return null; } }

        public void ScrollTop(bool ani = false) { SetPos(_posX, 0); }
        public void ScrollBottom(bool ani = false) { SetPos(_posX, 0); }
        public void ScrollLeft(float ratio, bool ani) { if (!(_owner is GList l && l.Loop(l.GetFirstChildInView() - (int)ratio, true))) SetPos(0, _posY); }
        public void ScrollRight(float ratio, bool ani) { if (!(_owner is GList l && l.Loop(l.GetFirstChildInView() + (int)ratio, true))) SetPos(0, _posY); }
        public void SetPercX(float value, bool ani) { SetPos(0, _posY); }
        public void SetPosY(float value, bool ani) { SetPos(_posX, 0); }

        // the scrollable range is 0, so every position clamps to 0 (a looping list's scrolls by an item, GList.Loop)
        internal void SetPos(float px, float py, bool notify = true)
        {
            if (px == _posX && py == _posY) return;
            _posX = px;
            _posY = py;
            if (!notify) return;
            onScroll.Call();
            onScrollEnd.Call();
        }
    }

    public class GScrollBar : GComponent
    {
    }
}
