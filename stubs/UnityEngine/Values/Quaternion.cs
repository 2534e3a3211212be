// Stand-in for UnityEngine.Quaternion (Unity's rotation value; Euler angles in Unity's Z, X, Y order).
namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Rotates z degrees around z, then x around x, then y around y (as Unity does).
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, y) * Axis(1, x) * Axis(2, z);
        }

        static Quaternion Axis(int axis, float deg)
        {
            float h = deg * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h), c = Mathf.Cos(h);
            return axis == 0 ? new Quaternion(0f, s, 0f, c) : axis == 1 ? new Quaternion(s, 0f, 0f, c) : new Quaternion(0f, 0f, s, c);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }
}
