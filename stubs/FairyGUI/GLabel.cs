// Stand-in for FairyGUI.GLabel (FairyGUI UI library): a component whose title/icon go to its "title" and
// "icon" children.
namespace FairyGUI
{
    public class GLabel : GComponent
    {
        string _title = string.Empty, _icon;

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

        /// <summary>
        /// Only a title that is itself a GTextField is read here; FairyGUI also reaches through a
        /// title that is a label or button.
        /// </summary>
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
    }
}
