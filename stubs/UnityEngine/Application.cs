// Stand-in for UnityEngine.Application, SceneManagement and AsyncOperation: scenes are built by the
// player's registered scene builders (Application.RegisterScene); Quit and OpenURL are printed.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8, WindowsEditor = 7, LinuxPlayer = 13 }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get { return AppContext.BaseDirectory; } }
        /// <summary>Set once Quit was called; the player ends then.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Stand-in hook: LoadLevel(name) runs build to make the scene's objects.</summary>
        public static void RegisterScene(string name, Action build) { World.RegisterScene(name, build); }

        public static void LoadLevel(string name) { World.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return World.RequestLoadAsync(name); }
        public static void Quit() { Console.WriteLine("Application.Quit()"); quitRequested = true; }
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL(" + url + ")"); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Application.LoadLevelAsync(sceneName); }
    }
}
