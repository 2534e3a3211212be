// Stand-in for UnityEngine.Object: names, Unity's null rules for destroyed objects, Instantiate,
// Destroy at the end of the frame, DontDestroyOnLoad and FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.Clone(go);
            if (original is Component c) return Cloner.Clone(c.gameObject).GetComponent(c.GetType());
            return original;
        }

        public static void Destroy(Object obj) { if (!IsNull(obj)) World.ScheduleDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>Every live scene object of the type, as an array of that type (so "as GameObject[]" works).</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in World.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            Array arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
        public static T FindObjectOfType<T>() where T : Object { T[] all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
    }

    /// <summary>Instantiate's copy: a registered prefab's builder runs again; any other object's hierarchy is
    /// copied with its components' serialized fields, remapping references inside the copy.</summary>
    internal static class Cloner
    {
        public static GameObject Clone(GameObject original)
        {
            GameObject copy;
            World.BeginBuild(false);
            try
            {
                if (original.builder != null && !original.inScene) copy = original.builder();
                else
                {
                    Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                    copy = CopyTree(original, null, map);
                    foreach (KeyValuePair<Object, Object> kv in map)
                        if (kv.Key is Component src && !(src is Transform)) CopyFields(src, (Component)kv.Value, map);
                }
                copy.name = original.name + "(Clone)";
            }
            finally { World.EndBuild(); }
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            map[src] = go;
            go.tag = src.tag;
            go.activeSelf = src.activeSelf;
            Transform st = src.transform;
            if (st is RectTransform && !(go.transform is RectTransform)) go.AddComponent<RectTransform>();
            CopyFields(st, go.transform, map);
            if (parent != null) go.transform.SetParent(parent, false);
            map[st] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = go.AddComponent(c.GetType());
                map[c] = n;
            }
            for (int i = 0; i < st.childCount; i++) CopyTree(st.GetChild(i).gameObject, go.transform, map);
            return go;
        }

        static readonly object Skip = new object();

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic) continue;
                    object v = Remap(f.GetValue(src), map, engineType, 0);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        /// <summary>A field's value in the copy, as Unity's serializer gives it: references into the copied
        /// hierarchy remapped, arrays, lists and [Serializable] classes copied; what Unity does not
        /// serialize (dictionaries, delegates, other classes) is left as the new component made it.</summary>
        static object Remap(object v, Dictionary<Object, Object> map, bool engineType, int depth)
        {
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type type = v.GetType();
            if (type.IsValueType) return v;
            if (depth > 10) return Skip;
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) { object e = Remap(n.GetValue(i), map, engineType, depth + 1); n.SetValue(e == Skip ? null : e, i); }
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) { object c = Remap(e, map, engineType, depth + 1); n.Add(c == Skip ? null : c); }
                return n;
            }
            if (!(v is Delegate) && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace != "System")
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object fv = Remap(f.GetValue(v), map, true, depth + 1);
                        f.SetValue(copy, fv == Skip ? null : fv);
                    }
                return copy;
            }
            return engineType ? v : Skip;
        }
    }
}
