// Stand-in for UnityEngine.Resources and the assets it loads (TextAsset, Sprite, AudioClip): prefab
// paths give the template registered by the player (Resources.RegisterPrefab), other paths a file
// under the resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> files = new Dictionary<string, Object>();
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Stand-in hook: Load(path) gives a template built once by build (kept out of the scene);
        /// Instantiate(template) calls build again. Registering a path again replaces it.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
            templates.Remove(path);
        }
        internal static void ClearTemplates() { templates.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                if (!templates.TryGetValue(path, out GameObject go))
                {
                    World.BeginBuild(true);
                    try { go = build(); }
                    finally { World.EndBuild(); }
                    go.builder = build;
                    templates[path] = go;
                }
                if (systemTypeInstance.IsInstanceOfType(go)) return go;
                return typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
            }
            return LoadFile(path, systemTypeInstance);
        }

        static Object LoadFile(string path, Type type)
        {
            string[] exts = type == typeof(TextAsset) ? new[] { ".json", ".txt" }
                : type == typeof(Sprite) ? new[] { ".png" }
                : type == typeof(AudioClip) ? new[] { ".ogg", ".wav" }
                : new[] { ".json", ".txt", ".png", ".ogg", ".wav" };
            foreach (string ext in exts)
            {
                string file = Path.Combine(folder, path + ext);
                if (!File.Exists(file)) continue;
                string key = type.Name + ":" + path;
                if (files.TryGetValue(key, out Object cached)) return cached;
                Object asset = ext == ".png" ? new Sprite() : ext == ".ogg" || ext == ".wav" ? new AudioClip() : (Object)new TextAsset(File.ReadAllText(file));
                asset.name = Path.GetFileName(path);
                files[key] = asset;
                return asset;
            }
            return null;
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest { asset = Load(path, type), isDone = true };
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>An image file (nothing is drawn, so it holds no pixels).</summary>
    public class Sprite : Object { }

    /// <summary>A sound file (the stand-in plays nothing).</summary>
    public class AudioClip : Object { }
}
