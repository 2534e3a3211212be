// Stand-in for UnityEngine.Mathf (Unity's float maths helpers), written on System.Math.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        // Unity's critically damped spring: Vector3.SmoothDamp on one axis.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unity's float SmoothDamp has its own one-axis code; this runs the vector spring with
            // y and z left at zero.
            Vector3 velocity = new Vector3(currentVelocity, 0f);
            float output = Vector3.SmoothDamp(new Vector3(current, 0f), new Vector3(target, 0f), ref velocity, smoothTime).x;
            currentVelocity = velocity.x;
            return output;
        }
    }
}
