// Stand-in for FairyGUI's event types (EventListener, EventContext, InputEvent, callback delegates):
// listeners hold callbacks (a callback added again is held once) and Call() runs them synchronously; a tap (Stage.Tap) bubbles its touch and
// click events from the target up to the root until a handler stops the propagation.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    /// <summary>Holds the zero-argument overloads, so that `delegate { }` binds to the EventCallback1
    /// overloads of EventListener (a derived-class method wins over base-class candidates).</summary>
    public class EventListenerBase
    {
        internal readonly List<Delegate> _callbacks = new List<Delegate>();

        public void Add(EventCallback0 callback) { if (callback != null) { _callbacks.Remove(callback); _callbacks.Add(callback); } }
        public void Set(EventCallback0 callback) { _callbacks.Clear(); Add(callback); }
    }

    public class EventListener : EventListenerBase
    {
        readonly object _owner;
        readonly List<EventCallback1> _captures = new List<EventCallback1>();
        // handlers the library itself registers (list item clicks, button toggling); Set() keeps them
        readonly List<EventCallback1> _internal = new List<EventCallback1>();

        internal EventListener(object owner) { _owner = owner; }

        public void Add(EventCallback1 callback) { if (callback != null) { _callbacks.Remove(callback); _callbacks.Add(callback); } }
        public void Set(EventCallback1 callback) { _callbacks.Clear(); Add(callback); }
        public void Remove(EventCallback1 callback) { _callbacks.Remove(callback); }
        public void AddCapture(EventCallback1 callback) { if (callback != null) _captures.Add(callback); }

        internal void AddInternal(EventCallback1 callback) { _internal.Add(callback); }
        internal void RemoveInternal(EventCallback1 callback) { _internal.Remove(callback); }

        // no handler can prevent the default here, so false
        public bool Call()
        {
            Dispatch(new EventContext { sender = _owner });
            return false;
        }

        internal void Dispatch(EventContext context)
        {
            foreach (var cb in _internal.ToArray()) cb(context);
            foreach (var cb in _captures.ToArray()) cb(context);
            foreach (var cb in _callbacks.ToArray())
            {
                var cb1 = cb as EventCallback1;
                if (cb1 != null) cb1(context); else ((EventCallback0)cb)();
            }
        }
    }

    public class EventContext
    {
        public object sender;
        public object data;
        public InputEvent inputEvent = new InputEvent();

        internal bool _stopped;

        /// <summary>Stops a bubbling event (a tap's touch and click events) at the current object.</summary>
        public void StopPropagation() { _stopped = true; }
    }

    /// <summary>Pointer data of an event: the current pointer position in UI coordinates (y down), touch 0.</summary>
    public class InputEvent
    {
        public float x;
        public float y;
        public int touchId;

        internal InputEvent()
        {
            var p = Input.mousePosition;
            x = p.x;
            y = Screen.height - p.y;
        }

        public Vector2 position { get { return new Vector2(x, y); } }
    }
}
