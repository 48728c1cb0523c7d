// Stand-in for Unity's PlayerPrefs (engine, not served by any registry): a JSON file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
    public static class PlayerPrefs {
        class Data {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Data data;
        static string loadedFrom;

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        // Reloaded whenever the data folder changes, so the host can point it elsewhere at any time.
        static Data prefs {
            get {
                if (data == null || loadedFrom != file) {
                    loadedFrom = file;
                    data = File.Exists(file) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(file)) : new Data();
                }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            int v;
            return prefs.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f) {
            float v;
            return prefs.floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") {
            string v;
            return prefs.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) {
            Remove(key);
            prefs.ints[key] = value;
            // Every setter writes the whole file at once, whereas Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        public static void SetFloat(string key, float value) {
            Remove(key);
            prefs.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value) {
            Remove(key);
            prefs.strings[key] = value;
            Save();
        }

        public static bool HasKey(string key) {
            return prefs.ints.ContainsKey(key) || prefs.floats.ContainsKey(key) || prefs.strings.ContainsKey(key);
        }

        static void Remove(string key) {
            prefs.ints.Remove(key);
            prefs.floats.Remove(key);
            prefs.strings.Remove(key);
        }

        public static void Save() {
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }
}
