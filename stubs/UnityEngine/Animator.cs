// Stand-in for UnityEngine.Animator and AnimatorStateInfo (Unity engine): keeps its parameters and plays the states of
// its placeholder controller (given by the Resources stand-in for the art's models): a state is entered by its trigger,
// or while its condition on the parameters holds; its clip plays for its length (in scaled time unless the update mode
// is unscaled, times speed), then its animation events are sent to the object's MonoBehaviours by method name (as
// SendMessage does) and the next state is chosen. No curves: the clips are blank.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { UnscaledTime = 2 }

    public struct AnimatorStateInfo
    {
        internal string name;

        public bool IsName(string name) { return this.name != null && this.name == name; }
    }

    /// <summary>A state of a placeholder controller with its clip's length and the events at the clip's end.</summary>
    internal class AnimatorState
    {
        public string name;
        public string trigger;
        public Func<Animator, bool> when;
        public float length = 1f;
        public string[] events = new string[0];
        public bool hold;
    }

    public class Animator : Behaviour
    {
        internal static readonly List<Animator> all = new List<Animator>();

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal List<AnimatorState> states = new List<AnimatorState>();
        AnimatorState current;
        float time;

        public Animator() { all.Add(this); }

        internal override void OnCloned()
        {
            parameters = new Dictionary<string, object>(parameters);
            current = null;
            time = 0;
            all.Add(this);
        }

        public float speed { get; set; } = 1f;

        public AnimatorUpdateMode updateMode { get; set; }

        internal T Get<T>(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public float GetFloat(string name) { return Get<float>(name); }

        public void SetTrigger(string name) { parameters[name] = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { name = current != null ? current.name : null };
        }

        // the frame loop's animation step, after Update and the coroutines
        internal static void UpdateAll()
        {
            all.RemoveAll(a => a.destroyed);
            foreach (Animator a in all.ToArray())
            {
                if (a.destroyed || !a.enabled || a.gameObject == null || !a.gameObject.activeInHierarchy || a.states.Count == 0) continue;
                a.Step((a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * a.speed);
            }
        }

        void Step(float delta)
        {
            foreach (AnimatorState s in states)
            {
                if (s.trigger != null && Get<bool>(s.trigger))
                {
                    parameters.Remove(s.trigger);
                    Enter(s);
                    return;
                }
            }
            if (current == null)
            {
                Choose();
                return;
            }
            if (time >= current.length) return;   // a held state (die) stays at its end
            time += delta;
            if (time < current.length) return;
            AnimatorState ended = current;
            foreach (string e in ended.events) Send(e);
            if (!ended.hold && current == ended) Choose();
        }

        void Enter(AnimatorState s)
        {
            current = s;
            time = 0;
        }

        // the first state whose condition holds, else none (the default state, no clip)
        void Choose()
        {
            current = null;
            foreach (AnimatorState s in states)
            {
                if (s.when != null && s.when(this))
                {
                    Enter(s);
                    return;
                }
            }
        }

        void Send(string method)
        {
            foreach (Component c in gameObject.components.ToArray())
            {
                if (destroyed) return;
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(c, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }
}
