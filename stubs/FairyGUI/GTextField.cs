// Stand-in for FairyGUI's text objects (GTextField, GRichTextField, GTextInput; FairyGUI UI library):
// text and format are plain values; nothing is measured (textWidth/textHeight 0).
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class GTextField : GObject
    {
        TextFormat _textFormat = new TextFormat();

        public AlignType align;
        public VertAlignType verticalAlign;
        public AutoSizeType autoSize;
        public int stroke;
        public Color strokeColor;

        public TextFormat textFormat { get { return _textFormat; } set { _textFormat = value ?? new TextFormat(); } }
        public Color color { get { return _textFormat.color; } set { _textFormat.color = value; } }
        public float textWidth { get { return 0; } }
        public float textHeight { get { return 0; } }
    }

    public class GRichTextField : GTextField
    {
        internal override DisplayObject CreateDisplayObject() { return new RichTextField(this); }
    }

    public class GTextInput : GTextField
    {
        EventListener _onChanged, _onFocusIn, _onFocusOut;

        public int maxLength;
        public bool editable = true;

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this)); } }
        public EventListener onFocusIn { get { return _onFocusIn ?? (_onFocusIn = new EventListener(this)); } }
        public EventListener onFocusOut { get { return _onFocusOut ?? (_onFocusOut = new EventListener(this)); } }
    }

    public class TextFormat
    {
        public int size = 12;
        public Color color = Color.black;
        public bool bold;
    }

    /// <summary>Native text of a GTextField: one line entry per text line.</summary>
    public class TextField : DisplayObject
    {
        readonly GTextField _owner;
        public AlignType align;

        internal TextField(GTextField owner) : base("TextField") { _owner = owner; }

        /// <summary>
        /// There is one entry per '\n' piece, and each has width 0 here since nothing is measured;
        /// FairyGUI fills these from the laid-out text.
        /// </summary>
        public List<LineInfo> lines
        {
            get
            {
                var list = new List<LineInfo>();
                foreach (var s in _owner.text.Split('\n')) list.Add(new LineInfo());
                return list;
            }
        }

        public class LineInfo
        {
            public float width;
        }
    }

    public class RichTextField : DisplayObject
    {
        public TextField textField { get; private set; }

        internal RichTextField(GTextField owner) : base("RichTextField") { textField = new TextField(owner); }
    }
}
