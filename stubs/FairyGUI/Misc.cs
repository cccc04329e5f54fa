// Stand-in for small FairyGUI types (FairyGUI UI library): UIConfig, GTween, FontManager/BaseFont,
// NTexture, NAudioClip, BlendModeUtils, LongPressGesture and the enums the code names. Headless: values only.
using DG.Tweening;
using UnityEngine;

namespace FairyGUI
{
    public static class UIConfig
    {
        public static string defaultFont = string.Empty;
        public static string loaderErrorSign;
        public static NAudioClip buttonSound;
    }

    public static class GTween
    {
        /// <summary>Kills the tweens on a target (TweenValue and the DoTween* bridges are DOTween tweens).</summary>
        public static void Kill(object target) { DOTween.Kill(target); }
    }

    public class BaseFont
    {
        internal string name;
        public bool customBold;
    }

    public static class FontManager
    {
        static readonly System.Collections.Generic.Dictionary<string, BaseFont> _fonts = new System.Collections.Generic.Dictionary<string, BaseFont>();

        public static BaseFont GetFont(string name)
        {
            BaseFont f;
            if (!_fonts.TryGetValue(name, out f)) _fonts[name] = f = new BaseFont { name = name };
            return f;
        }

        public static void RegisterFont(BaseFont font, string alias) { _fonts[alias ?? font.name] = font; }
    }

    public class NTexture
    {
        public int refCount;
        readonly Texture _nativeTexture;

        public NTexture(Texture texture) { _nativeTexture = texture; }

        public Texture nativeTexture { get { return _nativeTexture; } }
    }

    public class NAudioClip
    {
        internal readonly AudioClip nativeClip;

        public NAudioClip(AudioClip clip) { nativeClip = clip; }
    }

    public static class BlendModeUtils
    {
        public static void Override(BlendMode blendMode, UnityEngine.Rendering.BlendMode srcFactor, UnityEngine.Rendering.BlendMode dstFactor) { }
    }

    /// <summary>Long-press recogniser; only real presses trigger it, so headless it never fires by itself.</summary>
    public class LongPressGesture
    {
        EventListener _onBegin, _onAction, _onEnd;

        readonly GObject _host;
        public float trigger;
        public float interval;

        public LongPressGesture(GObject host) { _host = host; }

        public EventListener onBegin { get { return _onBegin ?? (_onBegin = new EventListener(this)); } }
        public EventListener onAction { get { return _onAction ?? (_onAction = new EventListener(this)); } }
        public EventListener onEnd { get { return _onEnd ?? (_onEnd = new EventListener(this)); } }
    }

    public enum AlignType { Left, Center }
    public enum VertAlignType { Top, Middle }
    public enum AutoSizeType { Height }
    public enum FlipType { None, Horizontal }
    public enum BlendMode { Screen }
    public enum ChildrenRenderOrder { Descent }
    public enum ObjectType { Text, Loader }
    public enum RelationType { Width }
}

namespace FairyGUI.Event
{
    // `using Event = FairyGUI.Event;` must resolve, while `Event` must not become a FairyGUI type
    // (the code's own config.Event is used beside `using FairyGUI;`), so this is a namespace.
    static class Placeholder { }
}
