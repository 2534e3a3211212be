// Stand-in for UnityEngine.Resources and the assets it loads (TextAsset, Sprite, Texture2D,
// AudioClip): prefab paths give the template registered by the player (Resources.RegisterPrefab),
// other paths a file under the resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> files = new Dictionary<string, Object>();
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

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
            string[] exts = type == typeof(TextAsset) ? new[] { ".json", ".txt", ".bytes" }
                : type == typeof(Sprite) || type == typeof(Texture2D) ? new[] { ".png", ".jpg" }
                : type == typeof(AudioClip) ? new[] { ".ogg", ".wav", ".mp3" }
                : new[] { ".json", ".txt", ".bytes", ".png", ".jpg", ".ogg", ".wav", ".mp3" };
            foreach (string ext in exts)
            {
                string file = Path.Combine(Folder, path + ext);
                if (!File.Exists(file)) continue;
                string key = type.Name + ":" + path;
                if (files.TryGetValue(key, out Object cached)) return cached;
                string name = Path.GetFileName(path);
                Object asset;
                if (ext == ".png" || ext == ".jpg")
                {
                    Texture2D tex = new Texture2D(File.ReadAllBytes(file)) { name = name };
                    asset = type == typeof(Texture2D) ? tex : (Object)Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    asset.name = name;
                }
                else if (ext == ".ogg" || ext == ".wav" || ext == ".mp3") asset = new AudioClip { name = name };
                else asset = new TextAsset(File.ReadAllBytes(file)) { name = name };
                files[key] = asset;
                return asset;
            }
            return null;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest { asset = Load(path, type), isDone = true, progress = 1f };
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(byte[] data) { this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    /// <summary>An image file: width and height from its PNG header (0 for a blank placeholder).</summary>
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D(byte[] png)
        {
            if (png.Length >= 24 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G')
            {
                width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
                height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = Create(texture, rect, pivot);
            s.pixelsPerUnit = pixelsPerUnit;
            return s;
        }
    }

    /// <summary>A sound file; the stand-in plays nothing, so its length is 0.</summary>
    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }
}
