// Stand-in for UnityEngine.Bounds (Unity's axis-aligned box value: center and size).
namespace UnityEngine
{
    public struct Bounds
    {
        /// <summary>
        /// Plain fields here; Unity stores center and extents behind properties.
        /// </summary>
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 min { get { return center - size * 0.5f; } }
        public Vector3 max { get { return center + size * 0.5f; } }
        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }
    }
}
