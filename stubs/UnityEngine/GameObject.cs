// Stand-in for UnityEngine.GameObject (Unity engine): the scene object with its components, tag, layer and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        internal bool activeFlag = true;
        internal bool keepOnLoad;
        readonly Transform trans;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        // asset objects (prefabs loaded from Resources) are outside the scene: never found, never updated
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            trans = new Transform();
            trans.Attach(this);
            components.Add(trans);
            if (!asset) EngineLoop.objects.Add(this);
        }

        public Transform transform { get { return trans; } }

        public string tag
        {
            get { return tagName; }
            // Any tag name is accepted here, and null or empty becomes "Untagged", while Unity
            // rejects tags that are not defined in the project.
            set { tagName = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool isStatic { get; set; }

        public bool activeSelf { get { return activeFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed) return false;
                for (Transform t = trans; t != null; t = t.parent)
                    if (!t.gameObject.activeFlag) return false;
                return true;
            }
        }

        public bool CompareTag(string tag) { return tagName == tag; }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool before = activeInHierarchy;
            activeFlag = value;
            if (before != activeInHierarchy) EngineLoop.ActiveChanged(this, !before);
        }

        internal void Activate()
        {
            if (activeInHierarchy) EngineLoop.ActiveChanged(this, true);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            if (activeInHierarchy) EngineLoop.Enable(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // active objects only, as in Unity without includeInactive
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T) list.Add((T)(object)c);
            foreach (Transform child in go.trans.children) Collect(child.gameObject, list);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string first = name, rest = null;
            bool rootOnly = name[0] == '/';
            if (rootOnly) name = name.Substring(1);
            int slash = name.IndexOf('/');
            first = slash < 0 ? name : name.Substring(0, slash);
            if (slash >= 0) rest = name.Substring(slash + 1);
            foreach (GameObject go in EngineLoop.objects)
            {
                if (go.destroyed || go.name != first || (rootOnly && go.trans.parent != null) || !go.activeInHierarchy) continue;
                if (rest == null) return go;
                Transform t = go.trans.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in EngineLoop.objects)
                if (!go.destroyed && go.tagName == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}
