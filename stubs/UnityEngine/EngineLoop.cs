// Stand-in-only frame loop of the Unity stand-in (no Unity equivalent): runs Unity's frame order on a virtual clock
// that the launcher or a test advances, and sends the Unity messages found by reflection on each component type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static bool inEndOfFrame;
        static double fixedAccumulator;

        public static bool QuitRequested { get; set; }

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static void Frame(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            ActivateScenes();
            RunNextFrameCalls();
            RunStarts();
            fixedAccumulator += deltaTime * Time.timeScale;
            // Fixed steps are only counted from the virtual clock: no physics is simulated after
            // each FixedUpdate, unlike Unity.
            while (fixedAccumulator + 1e-7 >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try { Broadcast("FixedUpdate"); }
                finally { Time.inFixedStep = false; }
            }
            Broadcast("Update");
            RunCoroutines(false);
            Animator.UpdateAll();
            Broadcast("LateUpdate");
            inEndOfFrame = true;
            try { RunCoroutines(true); }
            finally { inEndOfFrame = false; }
            RunDestroys();
        }

        public static void SendApplicationFocus(bool focus) { Send("OnApplicationFocus", focus); }

        public static void SendApplicationPause(bool pause) { Send("OnApplicationPause", pause); }

        public static void SendApplicationQuit() { Send("OnApplicationQuit"); }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingStart.Clear();
            destroyQueue.Clear();
            builders.Clear();
            sceneLoads.Clear();
            nextFrame.Clear();
            SceneManager.active = new Scene();
            Resources.cache.Clear();
            fixedAccumulator = 0;
            QuitRequested = false;
            Time.Reset();
            PlayerPrefs.values = null;
            Input.ResetInput();
            Animator.all.Clear();
        }

        static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed) Invoke(mb, message, args);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.onEnableState && !mb.destroyed) Invoke(mb, message);
        }

        // callbacks that services (the billing stand-in) deliver at the start of the next frame
        internal static void NextFrame(Action call) { nextFrame.Add(call); }

        static void RunNextFrameCalls()
        {
            Action[] calls = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action call in calls)
            {
                try { call(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static void RunStarts()
        {
            for (int round = 0; round < 100 && pendingStart.Count > 0; round++)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.started || mb.destroyed || !mb.onEnableState) continue;
                    mb.started = true;
                    IEnumerator routine = Invoke(mb, "Start") as IEnumerator;
                    if (routine != null) mb.StartCoroutine(routine);
                }
            }
        }

        static void RunCoroutines(bool atEndOfFrame)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.Ready(atEndOfFrame)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.Stop();
                else c.Step();
            }
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = new List<Object>();
                destroyQueue.RemoveAll(p =>
                {
                    if (p.Value > Time.timeD + 1e-6) return false;
                    due.Add(p.Key);
                    return true;
                });
                if (due.Count == 0) return;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component c = obj as Component;
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (c != null)
            {
                Disable(c, true);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken) Invoke(mb, "OnDestroy");
                c.destroyed = true;
                if (c.gameObject != null) c.gameObject.components.Remove(c);
                if (mb != null) behaviours.Remove(mb);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && !mb.destroyed) Invoke(mb, "OnDestroy");
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) { mb.StopAllCoroutines(); behaviours.Remove(mb); }
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        // the subtree under go became active (Awake/OnEnable) or inactive (OnDisable, coroutines stop)
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (nowActive && !go.activeInHierarchy) return;
                if (nowActive) Enable(c);
                else Disable(c, true);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeFlag) ActiveChanged(child.gameObject, nowActive);
        }

        internal static void Enable(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Invoke(mb, "Awake");
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.enabled && !mb.onEnableState)
            {
                mb.onEnableState = true;
                Invoke(mb, "OnEnable");
                if (!mb.started) pendingStart.Add(mb);
            }
        }

        internal static void Disable(Component c, bool deactivating)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (mb.onEnableState)
            {
                mb.onEnableState = false;
                Invoke(mb, "OnDisable");
            }
            if (deactivating) mb.StopAllCoroutines();
        }

        static void ActivateScenes()
        {
            while (sceneLoads.Count > 0)
            {
                AsyncOperation op = sceneLoads[0];
                if (op.progress < 0.9f) op.progress = 0.9f;
                if (!op.allowSceneActivation) return;
                sceneLoads.RemoveAt(0);
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
                SceneManager.active = new Scene(op.sceneName);
                try { builders[op.sceneName](); }
                catch (Exception e) { Debug.LogException(e); }
                op.Complete();
            }
        }

        internal static object Invoke(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            Dictionary<string, MethodInfo> table;
            if (!messages.TryGetValue(type, out table)) messages[type] = table = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (table.TryGetValue(message, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == message && m.GetParameters().Length == argCount && !m.ContainsGenericParameters) { found = m; break; }
            table[message] = found;
            return found;
        }
    }
}
