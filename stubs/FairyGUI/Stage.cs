// Stand-in for FairyGUI.Stage (FairyGUI UI library), the touch screen's entry into the UI. Stand-in only: Tap and
// Type, the device's input (the launcher's typed commands): a finger's tap on an object as the stage hands it on
// (touch begin, touch end, click, each bubbling from the object to the root), and text typed into an input field.
namespace FairyGUI
{
    public class Stage
    {
        /// <summary>Scene touches come through Input, never over the UI (a UI tap is Tap), so false.</summary>
        public static bool isTouchOnUI { get { return false; } }

        /// <summary>Stand-in only: a tap on target; false if it or a parent is hidden or not touchable.</summary>
        public static bool Tap(GObject target)
        {
            for (GObject o = target; o != null; o = o.parent)
                if (!o.internalVisible2 || !o.touchable || o._disposed) return false;
            Bubble(target, o => o._onTouchBegin);
            Bubble(target, o => o._onTouchEnd);
            Bubble(target, o => o._onClick);
            return true;
        }

        static void Bubble(GObject target, System.Func<GObject, EventListener> listener)
        {
            var context = new EventContext();
            for (GObject o = target; o != null && !context._stopped; o = o.parent)
            {
                var l = listener(o);
                if (l == null) continue;
                context.sender = o;
                l.Dispatch(context);
            }
        }

        /// <summary>Stand-in only: focus on the field, its text replaced by text (up to maxLength), onChanged, focus out.</summary>
        public static void Type(GTextInput input, string text)
        {
            input.onFocusIn.Call();
            if (input.maxLength > 0 && text.Length > input.maxLength) text = text.Substring(0, input.maxLength);
            input.text = text;
            input.onChanged.Call();
            input.onFocusOut.Call();
        }
    }
}
