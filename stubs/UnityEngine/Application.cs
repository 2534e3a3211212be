// Stand-in for UnityEngine.Application, SceneManagement and AsyncOperation: scenes are built by the
// player's registered scene builders (Application.RegisterScene); Quit and OpenURL are printed.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>Set once Quit was called; the player ends then.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Stand-in hook: LoadLevel(name) runs build to make the scene's objects.</summary>
        public static void RegisterScene(string name, Action build) { World.RegisterScene(name, build); }

        public static void LoadLevel(string name) { World.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return World.RequestLoadAsync(name); }
        public static void Quit() { Console.WriteLine("Application.Quit()"); quitRequested = true; }
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL(" + url + ")"); }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts only name this namespace in using lines.</summary>
    public static class SceneManager { }
}
