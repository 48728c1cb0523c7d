// Stand-in for UnityEngine.Resources: prefabs registered by the host, ScriptableObject assets from JSON files, text from .txt files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
    public static class Resources {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type) {
            Object o;
            // Only host-registered objects, .json files and .txt files under the Resources folder
            // beside the program are found. Unity loads any asset type from its Resources folders.
            if (!registry.TryGetValue(path, out o) && (!cache.TryGetValue(path, out o) || !o)) {
                string file = Path.Combine(folder, path);
                if (File.Exists(file + ".json")) o = LoadJson(file + ".json", path);
                else if (File.Exists(file + ".txt")) o = cache[path] = new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
            }
            return Fit(o, type);
        }

        static Object Fit(Object o, Type type) {
            if (o is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)o).GetComponent(type);
            if (o is Component && type == typeof(GameObject)) return ((Component)o).gameObject;
            return type.IsInstanceOfType(o) ? o : null;
        }

        public static Object[] LoadAll(string path, Type type) {
            string prefix = path.TrimEnd('/') + "/";
            var paths = registry.Keys.Where(k => k.StartsWith(prefix)).ToList();
            string dir = Path.Combine(folder, path);
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories))
                    if (f.EndsWith(".json") || f.EndsWith(".txt")) {
                        var rel = Path.GetRelativePath(folder, f).Replace('\\', '/');
                        paths.Add(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
                    }
            return paths.Distinct().OrderBy(p => p, StringComparer.Ordinal).Select(p => Load(p, type)).Where(o => o != null).ToArray();
        }

        /// <summary>
        /// This frees nothing in this stub. Unity unloads the assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        // {"script": "ClassName", "field": value, ...}: serialized fields by name (see Object.SerializedFields).
        static Object LoadJson(string file, string path) {
            using (var doc = JsonDocument.Parse(File.ReadAllText(file))) {
                var root = doc.RootElement;
                var type = Host.FindType(root.GetProperty("script").GetString(), typeof(ScriptableObject));
                var so = (ScriptableObject)Activator.CreateInstance(type, true);
                so.name = Path.GetFileNameWithoutExtension(file);
                cache[path] = so;
                Fill(so, root);
                Host.Call(so, "Awake");
                Host.Call(so, "OnEnable");
                return so;
            }
        }

        static void Fill(object target, JsonElement e) {
            var fields = Object.SerializedFields(target.GetType()).ToList();
            foreach (var p in e.EnumerateObject()) {
                if (p.Name == "script") continue;
                var f = fields.FirstOrDefault(x => x.Name == p.Name);
                if (f == null) Debug.LogWarning("Resources: no serialized field " + p.Name + " in " + target.GetType().Name);
                else f.SetValue(target, Read(p.Value, f.FieldType));
            }
        }

        static object Read(JsonElement e, Type t) {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return e.GetString();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDecimal(), t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t)) return Load(e.GetString(), t);
            var et = Object.ElementType(t);
            if (et != null) {
                var items = e.EnumerateArray().Select(x => Read(x, et)).ToArray();
                var list = t.IsArray ? Array.CreateInstance(et, items.Length) : (System.Collections.IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Length; i++) {
                    if (t.IsArray) ((Array)list).SetValue(items[i], i); else list.Add(items[i]);
                }
                return list;
            }
            var o = Activator.CreateInstance(t, true);
            Fill(o, e);
            return o;
        }
    }
}
