// Stand-in for UnityEngine.PlayerPrefs: kept in memory; once the player calls StoreIn(file), the saved
// values are read from that file and Save writes them back (tests keep them in memory only).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store = new Store();
        static string file;

        /// <summary>Stand-in hook: keep the values in that file (read now, written by Save).</summary>
        public static void StoreIn(string path)
        {
            file = path;
            if (File.Exists(path)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store();
        }

        public static int GetInt(string key, int defaultValue) { return store.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue) { return store.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { store.Strings.Remove(key); store.Ints[key] = value; }
        public static void SetString(string key, string value) { store.Ints.Remove(key); store.Strings[key] = value; }
        public static void DeleteAll() { store = new Store(); }
        public static void Save() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(store)); }
    }
}
