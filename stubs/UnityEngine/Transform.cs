// Stand-in for UnityEngine.Transform and RectTransform: the object tree, local and world position,
// rotation and scale through parents, child lookups, and the RectTransform's anchored layout.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal void MoveTo(Transform t)
        {
            t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
            t.parentRef = parentRef; t.children = children;
            if (parentRef != null) parentRef.children[parentRef.children.IndexOf(this)] = t;
            foreach (Transform c in children) c.parentRef = t;
        }

        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentRef) if (t == p) return true; return false; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentRef) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (!wasActive && nowActive) World.Activated(gameObject);
            else if (wasActive && !nowActive) World.Deactivated(gameObject);
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        /// <summary>The direct child with that name.</summary>
        public Transform Find(string n)
        {
            // Only direct children are matched, and a '/' in the name is compared whole, unlike
            // Unity, where Find follows a slash-separated path into descendants.
            foreach (Transform c in children) if (c.name == n) return c;
            return null;
        }
        public Transform FindChild(string n) { return Find(n); }

        public Vector3 position
        {
            get { return parentRef == null ? localPosition : parentRef.TransformPoint(localPosition); }
            set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
            set { localRotation = parentRef == null ? value : Inverse(parentRef.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get
            {
                if (parentRef == null) return localScale;
                Vector3 p = parentRef.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = Rotate(localRotation, new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z)) + localPosition;
            return parentRef == null ? v : parentRef.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentRef != null) p = parentRef.InverseTransformPoint(p);
            Vector3 v = Rotate(Inverse(localRotation), p - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

        static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            if (q.x == 0 && q.y == 0 && q.z == 0) return v;
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    /// <summary>The UI layout rect: stored as localPosition like Transform, with anchors, pivot and sizeDelta
    /// giving anchoredPosition, offsets and rect relative to the parent's rect.</summary>
    public sealed class RectTransform : Transform
    {
        private Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f);
        // Unity keeps anchoredPosition when anchors or pivot change.
        public Vector2 anchorMin { get { return aMin; } set { Vector2 a = anchoredPosition; aMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get { return aMax; } set { Vector2 a = anchoredPosition; aMax = value; anchoredPosition = a; } }
        public Vector2 pivot { get { return piv; } set { Vector2 a = anchoredPosition; piv = value; anchoredPosition = a; } }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        /// <summary>The parent's rect in its local space, or the screen (canvas) size for a root.</summary>
        Rect ParentRect() { return parentRef is RectTransform p ? p.rect : CanvasRect(); }
        Rect CanvasRect()
        {
            Vector2 s = World.CanvasSize(this);
            return new Rect(-s.x / 2, -s.y / 2, s.x, s.y);
        }
        Vector2 AnchorRef()
        {
            Rect pr = ParentRect();
            return new Vector2(pr.x + (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x) * pr.width,
                               pr.y + (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y) * pr.height);
        }
        public Vector2 anchoredPosition
        {
            get { Vector2 a = AnchorRef(); return new Vector2(localPosition.x - a.x, localPosition.y - a.y); }
            set { Vector2 a = AnchorRef(); localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }
        public Rect rect
        {
            get
            {
                if (!(parentRef is RectTransform) && gameObject.GetComponent<Canvas>() != null) return CanvasRect();
                Rect pr = ParentRect();
                float w = pr.width * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                float h = pr.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public Vector2 offsetMin
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x - sizeDelta.x * pivot.x, a.y - sizeDelta.y * pivot.y); }
            set
            {
                Vector2 d = value - offsetMin;
                sizeDelta = sizeDelta - d;
                anchoredPosition = anchoredPosition + new Vector2(d.x * (1 - pivot.x), d.y * (1 - pivot.y));
            }
        }
        public Vector2 offsetMax
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x + sizeDelta.x * (1 - pivot.x), a.y + sizeDelta.y * (1 - pivot.y)); }
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta = sizeDelta + d;
                anchoredPosition = anchoredPosition + new Vector2(d.x * pivot.x, d.y * pivot.y);
            }
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }
    }
}
