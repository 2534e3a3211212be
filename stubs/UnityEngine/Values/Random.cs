// Stand-in for UnityEngine.Random (Unity's global random numbers), on System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }
        // A float in [0, 1], both ends included.
        public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }
        // Max is exclusive; when max <= min the answer is min.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        // Both ends are included.
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = rng.NextDouble() * 2 * System.Math.PI, r = System.Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
            }
        }
    }
}
