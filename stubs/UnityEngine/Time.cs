// Stand-in for UnityEngine.Time, Input and Screen: frame time advanced by the engine loop at its fixed
// step (and the real clock), pointer and key state set by the player, and a 1136x640 screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>Real seconds since the program started, whatever the frame step.</summary>
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = 0; timeScale = 1; frameCount = 0; }
    }

    public static class Input
    {
        static bool down;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        internal static float wheel;
        /// <summary>Only the scroll wheel is fed by the player (no joystick).</summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel : 0f; }

        internal static void Press(float x, float y) { Move(x, y); down = true; }
        internal static void Move(float x, float y) { mousePosition = new Vector3(x, y, 0); }
        internal static void KeyDown(KeyCode key) { keysDown.Add(key); }
        internal static void EndFrame() { down = false; wheel = 0; keysDown.Clear(); }
        internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
    }
}
