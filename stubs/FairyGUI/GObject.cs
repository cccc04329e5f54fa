// Stand-in for FairyGUI.GObject (FairyGUI UI library): the base of every UI object. Headless: geometry
// and state are plain values, positions are parent offsets, DoTween* make real tweens of the DOTween stand-in.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace FairyGUI
{
    public class GObject
    {
        public string name = string.Empty;
        public object data;
        public int sortingOrder;
        public bool pivotAsAnchor;

        internal PackageItem packageItem;
        internal string resourceURL;
        internal bool _disposed;
        internal bool _isStageRoot;

        float _x, _y, _z, _width, _height;
        float _scaleX = 1, _scaleY = 1, _pivotX, _pivotY;
        float _alpha = 1, _rotation, _rotationX, _rotationY;
        bool _visible = true, _touchable = true, _grayed;
        string _text = string.Empty, _icon;
        DisplayObject _displayObject;
        EventListener _onAddedToStage, _onRemovedFromStage, _onTouchMove;
        internal EventListener _onClick, _onTouchBegin, _onTouchEnd;

        public GComponent parent { get; internal set; }

        public float x { get { return _x; } set { SetXY(value, _y); } }
        public float y { get { return _y; } set { SetXY(_x, value); } }
        public Vector2 xy { get { return new Vector2(_x, _y); } set { SetXY(value.x, value.y); } }
        public Vector3 position
        {
            get { return new Vector3(_x, _y, _z); }
            set { _z = value.z; SetXY(value.x, value.y); }
        }
        public virtual void SetXY(float xv, float yv) { _x = xv; _y = yv; }

        public float width { get { return _width; } set { SetSize(value, _height); } }
        public float height { get { return _height; } set { SetSize(_width, value); } }
        public Vector2 size { get { return new Vector2(_width, _height); } set { SetSize(value.x, value.y); } }
        /// <summary>
        /// ignorePivot and the size limits are unused here; FairyGUI clamps to minWidth, minHeight
        /// and maxWidth and can move the object so its pivot stays put.
        /// </summary>
        public void SetSize(float wv, float hv, bool ignorePivot = false) { _width = wv; _height = hv; }
        public float actualWidth { get { return _width * _scaleX; } }
        public float actualHeight { get { return _height * _scaleY; } }
        // layout sizes; the layouts carry no geometry, so these are the sizes at creation
        public float initWidth { get; internal set; }
        public float initHeight { get; internal set; }
        public float sourceWidth { get; internal set; }
        public float sourceHeight { get; internal set; }
        public float minWidth { get; set; }
        public float minHeight { get; set; }
        public float maxWidth { get; set; }

        public float scaleX { get { return _scaleX; } set { _scaleX = value; } }
        public float scaleY { get { return _scaleY; } set { _scaleY = value; } }
        public Vector2 scale { get { return new Vector2(_scaleX, _scaleY); } set { SetScale(value.x, value.y); } }
        public void SetScale(float sx, float sy) { _scaleX = sx; _scaleY = sy; }
        public float pivotX { get { return _pivotX; } set { _pivotX = value; } }
        public float pivotY { get { return _pivotY; } set { _pivotY = value; } }
        public Vector2 pivot { get { return new Vector2(_pivotX, _pivotY); } set { SetPivot(value.x, value.y, pivotAsAnchor); } }
        public void SetPivot(float px, float py, bool asAnchor = false) { _pivotX = px; _pivotY = py; pivotAsAnchor = asAnchor; }
        public float rotation { get { return _rotation; } set { _rotation = value; } }
        public float rotationX { get { return _rotationX; } set { _rotationX = value; } }
        public float rotationY { get { return _rotationY; } set { _rotationY = value; } }
        public float alpha { get { return _alpha; } set { _alpha = value; } }

        public bool visible { get { return _visible; } set { _visible = value; } }
        /// <summary>The group the layout puts it in; a hidden group hides its members.</summary>
        public GGroup group { get; set; }
        /// <summary>The layout's gears: shown only on the display gear's pages, grayed on the grayed gear's (none: always).</summary>
        internal KeyValuePair<Controller, List<string>> gearDisplay, gearGrayed;
        /// <summary>Shown: visible itself, in its group and on its display gear's page.</summary>
        public bool internalVisible2 { get { return _visible && (group == null || group.internalVisible2) && OnPage(gearDisplay, true); } }

        static bool OnPage(KeyValuePair<Controller, List<string>> gear, bool none)
        {
            return gear.Key == null ? none : gear.Value.Contains(gear.Key.selectedPage);
        }
        public bool touchable { get { return _touchable; } set { _touchable = value; } }
        public bool grayed { get { return _grayed || OnPage(gearGrayed, false); } set { _grayed = value; } }
        public bool enabled { get { return !_grayed && _touchable; } set { grayed = !value; touchable = value; } }

        public virtual string text { get { return _text; } set { _text = value ?? string.Empty; } }
        public virtual string icon { get { return _icon; } set { _icon = value; } }

        public EventListener onClick { get { return _onClick ?? (_onClick = new EventListener(this)); } }
        public EventListener onAddedToStage { get { return _onAddedToStage ?? (_onAddedToStage = new EventListener(this)); } }
        public EventListener onRemovedFromStage { get { return _onRemovedFromStage ?? (_onRemovedFromStage = new EventListener(this)); } }
        public EventListener onTouchBegin { get { return _onTouchBegin ?? (_onTouchBegin = new EventListener(this)); } }
        public EventListener onTouchMove { get { return _onTouchMove ?? (_onTouchMove = new EventListener(this)); } }
        public EventListener onTouchEnd { get { return _onTouchEnd ?? (_onTouchEnd = new EventListener(this)); } }

        public GComponent asCom { get { return this as GComponent; } }
        public GButton asButton { get { return this as GButton; } }
        public GLabel asLabel { get { return this as GLabel; } }
        public GTextField asTextField { get { return this as GTextField; } }
        public GLoader asLoader { get { return this as GLoader; } }
        public GGraph asGraph { get { return this as GGraph; } }
        public GGroup asGroup { get { return this as GGroup; } }
        public GList asList { get { return this as GList; } }
        public GMovieClip asMovieClip { get { return this as GMovieClip; } }
        public GProgressBar asProgress { get { return this as GProgressBar; } }

        /// <summary>The native object; null once disposed.</summary>
        public DisplayObject displayObject
        {
            get
            {
                if (_disposed) return null;
                return _displayObject ?? (_displayObject = CreateDisplayObject());
            }
        }
        internal virtual DisplayObject CreateDisplayObject() { return new DisplayObject(GetType().Name); }
        internal void SetDisplayObject(DisplayObject obj) { _displayObject = obj; }

        internal bool onStage
        {
            get
            {
                GObject p = this;
                while (p.parent != null) p = p.parent;
                return p._isStageRoot || p is GRoot;
            }
        }

        // Positions: the sum of parent offsets, with the root at 0,0 (scale 1).
        Vector2 RootOffset()
        {
            Vector2 v = Vector2.zero;
            for (GObject p = this; p != null && !(p is GRoot); p = p.parent)
                v = new Vector2(v.x + p._x, v.y + p._y);
            return v;
        }
        /// <summary>
        /// Rotation and scale are ignored here, unlike FairyGUI, which goes through the
        /// display-object transforms.
        /// </summary>
        public Vector2 LocalToGlobal(Vector2 pt) { var o = RootOffset(); return new Vector2(pt.x + o.x, pt.y + o.y); }
        public Vector2 GlobalToLocal(Vector2 pt) { var o = RootOffset(); return new Vector2(pt.x - o.x, pt.y - o.y); }
        /// <summary>
        /// r is ignored here; because contentScaleFactor is fixed at 1, root and global coordinates
        /// are the same.
        /// </summary>
        public Vector2 LocalToRoot(Vector2 pt, GRoot r = null) { return LocalToGlobal(pt); }
        /// <summary>
        /// The point's x and y are taken as global coordinates here; FairyGUI converts world space
        /// through a camera.
        /// </summary>
        public Vector2 WorldToLocal(Vector3 pt) { return GlobalToLocal(new Vector2(pt.x, pt.y)); }
        public Vector2 TransformPoint(Vector2 pt, GObject targetSpace)
        {
            var g = LocalToGlobal(pt);
            return targetSpace != null ? targetSpace.GlobalToLocal(g) : g;
        }

        public void Center()
        {
            GObject r = parent ?? (GObject)GRoot.inst;
            SetXY((int)((r.width - width) / 2), (int)((r.height - height) / 2));
        }
        public void MakeFullScreen() { SetSize(GRoot.inst.width, GRoot.inst.height); }

        public void RemoveFromParent() { if (parent != null) parent.RemoveChild(this); }

        public virtual void Dispose()
        {
            if (_disposed) return;
            RemoveFromParent();
            _disposed = true;
            if (_displayObject != null) _displayObject.Dispose();
            _displayObject = null;
        }

        internal void FireStageEvent(bool added)
        {
            var l = added ? _onAddedToStage : _onRemovedFromStage;
            if (l != null) l.Call();
            var com = this as GComponent;
            if (com != null)
                foreach (var c in com.GetChildren()) c.FireStageEvent(added);
        }

        // DOTween bridges: real tweens whose target is this object.
        public Tweener DoTweenFade(float endValue, float duration) { return DOTween.To(() => alpha, v => alpha = v, endValue, duration).SetTarget(this); }
        public Tweener DoTweenMove(Vector2 endValue, float duration) { return DOTween.To(() => xy, v => xy = v, endValue, duration).SetTarget(this); }
        public Tweener DoTweenMoveX(float endValue, float duration) { return DOTween.To(() => x, v => x = v, endValue, duration).SetTarget(this); }
        public Tweener DoTweenMoveY(float endValue, float duration) { return DOTween.To(() => y, v => y = v, endValue, duration).SetTarget(this); }
        public Tweener DoTweenScale(Vector2 endValue, float duration) { return DOTween.To(() => scale, v => scale = v, endValue, duration).SetTarget(this); }
        public Tweener DoTweenScaleX(float endValue, float duration) { return DOTween.To(() => scaleX, v => scaleX = v, endValue, duration).SetTarget(this); }
        public Tweener DoTweenRotate(float endValue, float duration) { return DOTween.To(() => rotation, v => rotation = v, endValue, duration).SetTarget(this); }
    }
}
