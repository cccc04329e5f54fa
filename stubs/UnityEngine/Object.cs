// Stand-in for UnityEngine.Object (Unity engine): base of every engine object; a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int instanceId = ++nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name
        {
            get { return objName; }
            set { objName = value ?? ""; }
        }

        public override string ToString() { return objName + " (" + GetType().FullName + ")"; }

        public override int GetHashCode() { return instanceId; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject || obj is Component) EngineLoop.ScheduleDestroy(obj, t);
            else obj.destroyed = true;
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Clone(original, null); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, t => { t.position = position; t.rotation = rotation; });
        }

        internal virtual Object ShallowCopy()
        {
            Object o = (Object)MemberwiseClone();
            o.instanceId = ++nextId;
            return o;
        }

        static Object Clone(Object original, Transform parent, Action<Transform> place = null)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // The copy is a field-by-field clone, so lists, arrays and other references stay
                // shared with the original, while Unity copies serialized data.
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Value is Component && !(kv.Value is Transform)) RemapFields(kv.Value, map);
            if (parent != null) root.transform.SetParent(parent, false);
            if (place != null) place(root.transform);
            root.Activate();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            map[src] = go;
            map[src.transform] = go.transform;
            go.tag = src.tag;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            go.activeFlag = src.activeSelf;
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                // Every field is copied, private and non-serialized ones too, while Unity's
                // Instantiate copies only serialized fields and leaves the others at their
                // defaults.
                Component cc = (Component)c.ShallowCopy();
                cc.Attach(go);
                cc.OnCloned();
                go.components.Add(cc);
                map[c] = cc;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CloneTree(st.GetChild(i).gameObject, map);
                child.transform.SetParent(t, false);
            }
            return go;
        }

        // points references into the cloned tree at the clones; copies lists and arrays so clone and original don't share them
        static void RemapFields(Object clone, Dictionary<Object, Object> map)
        {
            for (Type type = clone.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(clone);
                    if (v == null || f.IsInitOnly) continue;
                    if (v is Object)
                    {
                        Object m;
                        if (map.TryGetValue((Object)v, out m)) f.SetValue(clone, m);
                    }
                    else if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++)
                        {
                            Object e = a.GetValue(i) as Object, m;
                            if (!ReferenceEquals(e, null) && map.TryGetValue(e, out m)) a.SetValue(m, i);
                        }
                        f.SetValue(clone, a);
                    }
                    else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList l = (IList)Activator.CreateInstance(v.GetType(), v);
                        for (int i = 0; i < l.Count; i++)
                        {
                            Object e = l[i] as Object, m;
                            if (!ReferenceEquals(e, null) && map.TryGetValue(e, out m)) l[i] = m;
                        }
                        f.SetValue(clone, l);
                    }
                }
            }
        }
    }
}
