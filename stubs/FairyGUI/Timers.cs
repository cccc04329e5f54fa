// Stand-in for FairyGUI.Timers (FairyGUI UI library): interval callbacks and coroutines, ticked the Unity
// way by a hidden MonoBehaviour on a DontDestroyOnLoad GameObject (re-created if destroyed).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void TimerCallback(object param);

    public class Timers
    {
        class Item
        {
            public float interval, elapsed;
            public int repeat;
            public TimerCallback callback;
            public object param;
        }

        static Timers _inst;
        readonly List<Item> _items = new List<Item>();
        Driver _driver;
        bool _hadDriver;

        public static Timers inst
        {
            get
            {
                if (_inst == null) _inst = new Timers();
                _inst.EnsureDriver();
                return _inst;
            }
        }

        void EnsureDriver()
        {
            if (_driver != null) return;
            // the driver was destroyed (engine reset): timers of the old run are dropped
            if (_hadDriver) _items.Clear();
            _hadDriver = true;
            var go = new GameObject("[FairyGUI.Timers]");
            Object.DontDestroyOnLoad(go);
            _driver = go.AddComponent<Driver>();
        }

        /// <summary>repeat 0 = until removed; adding a callback that exists resets it.</summary>
        public void Add(float interval, int repeat, TimerCallback callback, object callbackParam = null)
        {
            var t = Find(callback);
            if (t == null) _items.Add(t = new Item { callback = callback });
            t.interval = interval;
            t.repeat = repeat;
            t.param = callbackParam;
            t.elapsed = 0;
        }

        public void CallLater(TimerCallback callback) { Add(0, 1, callback); }
        public bool Exists(TimerCallback callback) { return Find(callback) != null; }
        public void Remove(TimerCallback callback) { _items.Remove(Find(callback)); }
        public Coroutine StartCoroutine(IEnumerator routine) { return _driver.StartCoroutine(routine); }

        Item Find(TimerCallback callback)
        {
            foreach (var t in _items)
                if (t.callback.Equals(callback)) return t;
            return null;
        }

        void Update(float dt)
        {
            foreach (var t in _items.ToArray())
            {
                if (!_items.Contains(t)) continue;
                t.elapsed += dt;
                if (t.elapsed < t.interval) continue;
                t.elapsed = t.interval > 0 ? t.elapsed % t.interval : 0;
                if (t.repeat > 0 && --t.repeat == 0) _items.Remove(t);
                // one failing callback does not stop the others
                try { t.callback(t.param); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>Hidden per-frame driver.</summary>
        public class Driver : MonoBehaviour
        {
            void Update() { if (_inst != null && _inst._driver == this) _inst.Update(Time.unscaledDeltaTime); }
        }
    }
}
