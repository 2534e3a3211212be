// Stand-in for UnityEngine.Time, Input and Screen: frame time advanced by the engine loop at its fixed
// step, pointer and key state set by the player, and a 1136x640 screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = timeSinceLevelLoad = 0; timeScale = 1; frameCount = 0; }
    }

    public static class Input
    {
        static bool held, down, up;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        public static bool touchSupported { get { return false; } }
        public static int touchCount { get { return 0; } }
        public static bool multiTouchEnabled { get; set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
        internal static float wheel;
        /// <summary>Only the scroll wheel is fed by the player (no joystick).</summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel : 0f; }

        internal static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); held = true; down = true; }
        internal static void Move(float x, float y) { mousePosition = new Vector3(x, y, 0); }
        internal static void Release(float x, float y) { mousePosition = new Vector3(x, y, 0); held = false; up = true; }
        internal static void KeyDown(KeyCode key) { keysDown.Add(key); }
        internal static void EndFrame() { down = up = false; wheel = 0; keysDown.Clear(); }
        internal static void Reset() { EndFrame(); held = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
        public static float dpi { get { return 326f; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
