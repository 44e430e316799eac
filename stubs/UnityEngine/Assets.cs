// Stand-in of the Unity engine (not the engine): Resources read from the Resources folder, PlayerPrefs kept in a file, JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        // A .prefab file becomes a GameObject asset (not in the scene); any other file an asset named after it.
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object cached)) return cached;
            string dir = Path.Combine(root, Path.GetDirectoryName(path)), name = Path.GetFileName(path);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
            if (file == null) return null;
            // Any file other than a .prefab comes back as an AudioClip named after the file,
            // whatever its extension, while Unity loads each asset as its own type.
            Object asset = file.EndsWith(".prefab") ? Prefab.Parse(File.ReadAllLines(file), name) : new AudioClip { name = name };
            return assets[path] = asset;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => Load(Path.Combine(path, n))).Where(systemTypeInstance.IsInstanceOfType).ToArray();
        }
    }

    // The plain text form of a prefab: one GameObject a line, children indented deeper, then
    // pos=, scale=, rot=, tag=, active=, then component type names each followed by its field=value pairs.
    static class Prefab
    {
        internal static GameObject Parse(string[] lines, string name)
        {
            List<(int indent, GameObject go)> stack = new List<(int, GameObject)>();
            List<(Component component, FieldInfo field, string value)> fields = new List<(Component, FieldInfo, string)>();
            GameObject root = null;
            Player.loadingAssets = true;
            try
            {
                foreach (string line in lines.Where(l => l.Trim().Length > 0))
                {
                    int indent = line.Length - line.TrimStart().Length;
                    string[] tokens = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    GameObject go = new GameObject(tokens[0]);
                    while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
                    if (stack.Count > 0) go.transform.SetParent(stack[stack.Count - 1].go.transform, false);
                    else { root = go; go.name = name; }
                    stack.Add((indent, go));
                    Component component = null;
                    foreach (string token in tokens.Skip(1))
                    {
                        int eq = token.IndexOf('=');
                        if (eq < 0) component = go.AddComponent(FindType(token));
                        else if (component != null) fields.Add((component, component.GetType().GetField(token.Substring(0, eq)), token.Substring(eq + 1)));
                        else SetObjectValue(go, token.Substring(0, eq), token.Substring(eq + 1));
                    }
                }
            }
            finally { Player.loadingAssets = false; }
            foreach ((Component component, FieldInfo field, string value) in fields)
                field.SetValue(component, Convert(field.FieldType, value, root));
            return root;
        }

        static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

        static void SetObjectValue(GameObject go, string key, string value)
        {
            if (key == "pos") go.transform.localPosition = (Vector3)Convert(typeof(Vector3), value, null);
            else if (key == "scale") go.transform.localScale = (Vector3)Convert(typeof(Vector3), value, null);
            else if (key == "rot") go.transform.localRotation = Quaternion.Euler((Vector3)Convert(typeof(Vector3), value, null));
            else if (key == "tag") go.tag = value;
            else if (key == "active") go.SetActive(bool.Parse(value));
        }

        static object Convert(Type type, string value, GameObject root)
        {
            if (type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in value.Split(',')) list.Add(Convert(type.GetGenericArguments()[0], item, root));
                return list;
            }
            float[] n = typeof(Vector3) == type || typeof(Vector2) == type ? value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray() : null;
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type.IsEnum) return Enum.Parse(type, value);
            if (!typeof(Object).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            GameObject go = value.StartsWith("@") ? Resources.Load<GameObject>(value.Substring(1)) : Find(root, value);
            return type == typeof(GameObject) ? go : go.GetComponent(type);
        }

        static GameObject Find(GameObject root, string path)
        {
            Transform found = root.transform;
            if (path != ".")
                foreach (string part in path.Split('/'))
                    found = found.Cast<Transform>().First(child => child.gameObject.name == part);
            return found.gameObject;
        }
    }

    public static class PlayerPrefs
    {
        // Kept in a JSON file so progress lasts between runs; PLAYERPREFS_FILE may name another file.
        static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-player-prefs.json");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every SetString, SetInt and DeleteAll rewrites the whole file at once, while Unity
            // keeps changes in memory until PlayerPrefs.Save or quitting.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json here fills public fields and public properties and needs no
        /// [Serializable], while Unity's JsonUtility fills serialized fields only, never
        /// properties.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}
