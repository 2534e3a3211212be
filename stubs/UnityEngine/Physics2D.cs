// Stand-in for Unity's 2D physics queries: BoxCollider2D and PolygonCollider2D shapes in world space
// and Physics2D.OverlapAreaAll / LinecastAll computed against the active colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset = Vector2.zero;
        /// <summary>
        /// PolygonCollider2D does not override this, so its bounds is a zero-size box at the offset
        /// point, unlike Unity, whose bounds enclose the polygon.
        /// </summary>
        public virtual Bounds bounds { get { Vector3 c = transform.TransformPoint(offset); return new Bounds(c, Vector3.zero); } }
        /// <summary>The shape's outline in world space (closed), for segment tests.</summary>
        internal virtual Vector2[] WorldOutline() { return new Vector2[0]; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Rotation is ignored, so a rotated box keeps its unrotated extents, and
                // WorldOutline and the queries use that box. Unity tests the rotated shape.
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
        internal override Vector2[] WorldOutline()
        {
            Bounds b = bounds;
            return new[] { new Vector2(b.min.x, b.min.y), new Vector2(b.min.x, b.max.y), new Vector2(b.max.x, b.max.y), new Vector2(b.max.x, b.min.y) };
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] points = new Vector2[0];
        /// <summary>
        /// The path index is ignored and each call replaces the single outline, unlike Unity, where
        /// a PolygonCollider2D holds pathCount separate paths.
        /// </summary>
        public void SetPath(int index, Vector2[] path) { points = (Vector2[])path.Clone(); }

        internal override Vector2[] WorldOutline()
        {
            Vector2[] w = new Vector2[points.Length];
            for (int i = 0; i < points.Length; i++) { Vector3 p = transform.TransformPoint(points[i] + offset); w[i] = new Vector2(p.x, p.y); }
            return w;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        internal float fraction;
    }

    public static class Physics2D
    {
        /// <summary>The enabled colliders of active objects on the layers in layerMask (every object is on
        /// the Default layer, 0).</summary>
        static List<Collider2D> ActiveColliders(int layerMask)
        {
            List<Collider2D> l = new List<Collider2D>();
            if ((layerMask & 1) == 0) return l;
            foreach (GameObject go in World.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (c is Collider2D col && col.enabled) l.Add(col);
            }
            return l;
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            float minX = Math.Min(pointA.x, pointB.x), maxX = Math.Max(pointA.x, pointB.x);
            float minY = Math.Min(pointA.y, pointB.y), maxY = Math.Max(pointA.y, pointB.y);
            Vector2[] area = { new Vector2(minX, minY), new Vector2(minX, maxY), new Vector2(maxX, maxY), new Vector2(maxX, minY) };
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in ActiveColliders(layerMask))
            {
                Vector2[] shape = c.WorldOutline();
                bool hit = false;
                foreach (Vector2 p in shape) if (p.x >= minX && p.x <= maxX && p.y >= minY && p.y <= maxY) { hit = true; break; }
                if (!hit) foreach (Vector2 p in area) if (Inside(shape, p)) { hit = true; break; }
                if (!hit) hit = EdgesCross(shape, area);
                if (hit) hits.Add(c);
            }
            return hits.ToArray();
        }

        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in ActiveColliders(layerMask))
            {
                Vector2[] shape = c.WorldOutline();
                float best = Inside(shape, start) ? 0f : float.MaxValue;
                for (int i = 0; i < shape.Length && best > 0; i++)
                {
                    float t = SegmentHit(start, end, shape[i], shape[(i + 1) % shape.Length]);
                    if (t >= 0 && t < best) best = t;
                }
                if (best <= 1f) hits.Add(new RaycastHit2D { collider = c, fraction = best });
            }
            hits.Sort((a, b) => a.fraction.CompareTo(b.fraction));
            return hits.ToArray();
        }

        static bool Inside(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                    p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x) inside = !inside;
            return inside;
        }
        static bool EdgesCross(Vector2[] a, Vector2[] b)
        {
            for (int i = 0; i < a.Length; i++)
                for (int j = 0; j < b.Length; j++)
                    if (SegmentHit(a[i], a[(i + 1) % a.Length], b[j], b[(j + 1) % b.Length]) >= 0) return true;
            return false;
        }
        /// <summary>Where segment p-q meets segment a-b, as a fraction along p-q; -1 if they do not meet.</summary>
        static float SegmentHit(Vector2 p, Vector2 q, Vector2 a, Vector2 b)
        {
            Vector2 r = q - p, s = b - a;
            float d = r.x * s.y - r.y * s.x;
            if (Math.Abs(d) < 1e-9f) return -1;
            float t = ((a.x - p.x) * s.y - (a.y - p.y) * s.x) / d;
            float u = ((a.x - p.x) * r.y - (a.y - p.y) * r.x) / d;
            return t >= 0 && t <= 1 && u >= 0 && u <= 1 ? t : -1;
        }
    }
}
