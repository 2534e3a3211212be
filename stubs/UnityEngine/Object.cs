// Stand-in for UnityEngine.Object: names, Unity's null rules for destroyed objects, Instantiate,
// Destroy at the end of the frame, DontDestroyOnLoad and FindObjectsOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objName = "";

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
            // Any other kind of Object comes back as the same instance here, unlike Unity, which
            // returns a new copy.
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
    }

    /// <summary>Instantiate's copy: a registered prefab's builder runs again.</summary>
    internal static class Cloner
    {
        public static GameObject Clone(GameObject original)
        {
            // Only registered prefab templates can be copied here, whereas Unity's Instantiate
            // copies any GameObject, scene objects included.
            if (original.builder == null || original.inScene)
                throw new InvalidOperationException("Instantiate copies only the prefab templates the player registered: " + original.name);
            GameObject copy;
            World.BeginBuild(false);
            try
            {
                copy = original.builder();
                copy.name = original.name + "(Clone)";
            }
            finally { World.EndBuild(); }
            return copy;
        }
    }
}
