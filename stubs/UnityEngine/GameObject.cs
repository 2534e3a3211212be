// Stand-in for UnityEngine.GameObject: the scene object with its components, tag, active state,
// and the lookups Find, FindGameObjectsWithTag and GetComponent(s)(InChildren/InParent).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool inScene;
        internal bool keepOnLoad;
        internal Func<GameObject> builder;
        private string tagName = "Untagged";

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transformRef = new Transform();
            Attach(transformRef);
            World.Register(this);
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return transformRef; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transformRef.parentRef == null || transformRef.parentRef.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) World.Activated(this);
            else if (was && !now) World.Deactivated(this);
        }

        void Attach(Component c)
        {
            c.gameObjectRef = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && transformRef is RectTransform) return transformRef;
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is RectTransform rt)
            {
                transformRef.MoveTo(rt);
                c.gameObjectRef = this;
                components[components.IndexOf(transformRef)] = rt;
                transformRef = rt;
                return rt;
            }
            Attach(c);
            World.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T t && !c.destroyed) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (c is T t && !c.destroyed) l.Add(t); return l.ToArray(); }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> l)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T t && !c.destroyed) l.Add(t);
            foreach (Transform ch in go.transformRef.children) Collect(ch.gameObject, includeInactive, l);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>The first active scene object with that name.</summary>
        public static GameObject Find(string name)
        {
            // A name with '/' is compared whole here, unlike Unity's GameObject.Find, which reads
            // it as a path down the hierarchy.
            foreach (GameObject go in World.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> l = new List<GameObject>();
            // A tag that was never defined gives an empty array here, unlike Unity, which throws
            // for an undefined tag.
            foreach (GameObject go in World.SceneObjects()) if (go.tagName == tag && go.activeInHierarchy) l.Add(go);
            return l.ToArray();
        }
    }
}
