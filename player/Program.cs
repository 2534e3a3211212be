// The start (what the Unity player and editor do here): registers the scenes and prefabs, loads the
// scene named on the command line (default LevelScene), runs frames at the engine's fixed step and
// reads commands from standard input: click NAME, press/move/release/tap X Y, wheel DELTA, key NAME,
// wait SECONDS, screen, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    static readonly Dictionary<ToastMsg, string> toasts = new Dictionary<ToastMsg, string>();

    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "LevelScene";
        PlayerPrefs.StoreIn(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
        SceneBuilders.RegisterAll();
        Application.LoadLevel(scene);
        if (Application.loadedLevelName != scene) return 1;
        Frames(3);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (w[0] == "quit") break;
                if (!Run(w[0], w.Length > 1 ? w[1].Trim() : "")) Console.WriteLine("unknown command: " + line.Trim());
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException)
            {
                Console.WriteLine("error: " + ex.Message);
            }
        }
        PlayerPrefs.Save(); // Unity saves the prefs when the player quits
        return 0;
    }

    static bool Run(string command, string arg)
    {
        switch (command)
        {
            case "click":
                EngineLoop.Click(arg);
                Frames(1);
                return true;
            case "press": case "move": case "release": case "tap":
                string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                EngineLoop.Pointer(command, float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                Frames(1);
                return true;
            case "wheel":
                EngineLoop.Wheel(float.Parse(arg, CultureInfo.InvariantCulture));
                Frames(1);
                return true;
            case "key":
                EngineLoop.Key(arg);
                Frames(1);
                return true;
            case "wait":
                Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / EngineLoop.FixedStep));
                return true;
            case "screen":
                Console.WriteLine("screen (" + Application.loadedLevelName + "):");
                foreach (string s in EngineLoop.ScreenText()) Console.WriteLine("  " + s);
                return true;
        }
        return false;
    }

    /// <summary>Runs frames, printing each toast that appears (or changes its text) as it happens.</summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n && !Application.quitRequested; i++)
        {
            EngineLoop.Step();
            foreach (ToastMsg t in UnityEngine.Object.FindObjectsOfType<ToastMsg>())
            {
                string text = t.textUI == null ? "" : t.textUI.text;
                if (toasts.TryGetValue(t, out string shown) && shown == text) continue;
                toasts[t] = text;
                Console.WriteLine("[toast] " + text);
            }
        }
    }
}
