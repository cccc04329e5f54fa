// Stand-in for FairyGUI.GButton (FairyGUI UI library): a component whose title/icon go to its "title" and
// "icon" children and whose selected state drives its "button" controller (up/down). A click on a check
// button toggles it and a radio button selects it, then onChanged fires. A button with a related controller
// (of its parent; from the layout) selects the related page when clicked or selected, and a radio button
// follows that controller: selected while its page is.
namespace FairyGUI
{
    public class GButton : GComponent
    {
        internal string _mode;   // null (common), "Check" or "Radio"; from the layout
        bool _selected;
        string _title = string.Empty, _icon;
        EventListener _onChanged;
        Controller _relatedController;

        /// <summary>The page of relatedController this button selects (a page name of the layout).</summary>
        public string relatedPageId;

        public NAudioClip sound;

        public GButton() { onClick.AddInternal(OnClickInternal); }

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this)); } }

        public string title
        {
            get { var t = GetChild("title"); return t != null ? t.text : _title; }
            set
            {
                _title = value ?? string.Empty;
                var t = GetChild("title");
                if (t != null) t.text = _title;
            }
        }
        public override string text { get { return title; } set { title = value; } }

        public override string icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                var i = GetChild("icon");
                if (i != null) i.icon = value;
            }
        }

        public UnityEngine.Color titleColor
        {
            get { var t = GetChild("title") as GTextField; return t != null ? t.color : UnityEngine.Color.black; }
            set { var t = GetChild("title") as GTextField; if (t != null) t.color = value; }
        }
        public int titleFontSize
        {
            get { var t = GetChild("title") as GTextField; return t != null ? t.textFormat.size : 0; }
            set { var t = GetChild("title") as GTextField; if (t != null) t.textFormat.size = value; }
        }

        public bool selected
        {
            get { return _selected; }
            set
            {
                SetSelectedState(value);
                if (value && _mode != null && _relatedController != null && relatedPageId != null)
                    _relatedController.selectedPage = relatedPageId;
            }
        }

        void SetSelectedState(bool value)
        {
            _selected = value;
            var c = GetController("button");
            if (c != null) c.selectedPage = value ? "down" : "up";
        }

        public Controller relatedController
        {
            get { return _relatedController; }
            set
            {
                if (_relatedController != null) _relatedController._buttons.Remove(this);
                _relatedController = value;
                if (value != null)
                {
                    value._buttons.Add(this);
                    HandleControllerChanged(value);
                }
            }
        }

        internal void HandleControllerChanged(Controller c)
        {
            if (_mode == "Radio" && relatedPageId != null) SetSelectedState(c.selectedPage == relatedPageId);
        }

        /// <summary>A press with the button's own click logic (check/radio toggling), without calling
        /// the onClick handlers.</summary>
        public void FireClick(bool downEffect) { OnClickInternal(null); }

        void OnClickInternal(EventContext context)
        {
            if (_mode == "Check")
            {
                selected = !_selected;
                onChanged.Call();
            }
            else if (_mode == "Radio" && !_selected)
            {
                selected = true;
                onChanged.Call();
            }
            else if (_mode == null && _relatedController != null && relatedPageId != null)
                _relatedController.selectedPage = relatedPageId;
        }
    }
}
