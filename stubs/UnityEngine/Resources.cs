// Stand-in for the Unity engine (UnityEngine): Resources.Load (text assets from <output>/Resources, placeholder prefabs, blank assets) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };
        static readonly string[] imageExtensions = { ".png", ".jpg" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, Type> scripts;
        static readonly JsonSerializerOptions plainValues = new JsonSerializerOptions
        {
            Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() },
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
            IncludeFields = true,   // plain classes held in lists (NGUI's UISpriteData in an atlas) are fields
        };
        static int scriptAssemblies;

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        // Text files load as TextAsset, untyped images as Texture2D; GameObject/component types as a placeholder prefab; other asset types as blank instances.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance;
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            string file = FindFile(path);
            Type type = systemTypeInstance == null || systemTypeInstance == typeof(Object)
                ? (file != null ? typeof(TextAsset) : FindFile(path, imageExtensions) != null ? typeof(Texture2D) : typeof(GameObject)) : systemTypeInstance;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object result = null;
            if (type == typeof(TextAsset))
            {
                if (file != null) result = new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Prefab(path, name);
                result = type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                // Any other concrete asset type comes back as a new blank instance even when no
                // file exists, where Unity would give null.
                result = (Object)Activator.CreateInstance(type, true);
                result.name = name;
            }
            return cache[key] = result;
        }

        /// <summary>
        /// Unloads nothing and is done at once; Unity's call frees unused assets over an
        /// asynchronous operation.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };
        internal static void Reset() => cache.Clear();

        static GameObject Prefab(string path, string name)
        {
            if (cache.TryGetValue(path + "|prefab", out Object o) && o) return (GameObject)o;
            var prefab = new GameObject(name, true) { placeholder = true };
            string layout = FindFile(path + ".prefab");
            if (layout != null) Lay(prefab, layout);
            Type script = ScriptType(name);   // the script named like the prefab, on its root unless the layout puts it on a child
            if (script != null && prefab.GetComponentInChildren(script, true) == null) prefab.AddComponent(script);
            cache[path + "|prefab"] = prefab;
            return prefab;
        }

        // A view can ship its plainest form beside the data, <path>.prefab.json: per script, keyed
        // "ClassName" (on the root) or "child/path:ClassName", per field, the child path or list of child paths it
        // refers to (relative to the script's object, "" the object itself; a list of paths for an array or List field; null for one the prefab
        // leaves empty), or its plain value (text, number, enum name), or for an asset field (material, texture, ...) its path
        // as Resources.Load takes it, as the prefab's inspector holds them; "enabled": false for a component left unticked;
        // "child/path": false is a child that the prefab holds inactive; "child/path:Transform": {"localPosition": [x, y, z]} where it sits.
        static void Lay(GameObject prefab, string file)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options);
            foreach (JsonProperty script in doc.RootElement.EnumerateObject())
            {
                if (script.Value.ValueKind == JsonValueKind.False)
                {
                    prefab.transform.Find(script.Name).gameObject.SetActive(false);
                    continue;
                }
                int colon = script.Name.LastIndexOf(':');
                GameObject go = colon < 0 ? prefab : prefab.transform.Find(script.Name.Substring(0, colon)).gameObject;
                if (script.Name.EndsWith(":Transform"))
                {
                    float[] p = script.Value.GetProperty("localPosition").Deserialize<float[]>();
                    go.transform.localPosition = new Vector3(p[0], p[1], p[2]);
                    continue;
                }
                Type type = ScriptType(script.Name.Substring(colon + 1));
                go.placeholder = false;
                Component c = go.GetComponent(type) ?? go.AddComponent(type);
                go.placeholder = true;
                var empty = new HashSet<string>();
                foreach (JsonProperty field in script.Value.EnumerateObject())
                {
                    if (field.Name == "enabled") { type.GetProperty("enabled").SetValue(c, field.Value.GetBoolean()); continue; }
                    FieldInfo f = type.GetField(field.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (field.Value.ValueKind == JsonValueKind.Null) { empty.Add(field.Name); continue; }
                    Type e = GameObject.ListElement(f.FieldType);
                    if (!typeof(Object).IsAssignableFrom(e ?? f.FieldType))   // a plain value set in the inspector
                    {
                        f.SetValue(c, field.Value.Deserialize(f.FieldType, plainValues));
                        continue;
                    }
                    bool asset = e == null && f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType);
                    if (asset) { f.SetValue(c, Load(field.Value.GetString(), f.FieldType)); continue; }
                    if (e == null) { f.SetValue(c, go.Blank(field.Value.GetString(), f.FieldType)); continue; }
                    f.SetValue(c, GameObject.ListOf(f.FieldType, field.Value.EnumerateArray().Select(p => go.Blank(p.GetString(), e)).ToArray()));
                }
                go.HoldBlankReferences(c, empty);
            }
        }

        // The MonoBehaviour class named like the prefab file, in any loaded assembly.
        static Type ScriptType(string name)
        {
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            if (scripts == null || asms.Length != scriptAssemblies)
            {
                scripts = new Dictionary<string, Type>();
                scriptAssemblies = asms.Length;
                foreach (Assembly a in asms)
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types)
                        if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && !t.IsNested
                            && (!scripts.ContainsKey(t.Name) || t.Namespace == null))
                            scripts[t.Name] = t;
                }
            }
            return scripts.TryGetValue(name, out Type type) ? type : null;
        }

        // <output>/Resources/<path>.<text extension (or the ones given)>, matching names without regard to case.
        static string FindFile(string path, string[] extensions = null)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] parts = path.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir)) return null;
                if (i < parts.Length - 1)
                {
                    dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                    if (dir == null) return null;
                    continue;
                }
                var files = Directory.GetFiles(dir).Where(f => (extensions ?? textExtensions).Contains(Path.GetExtension(f).ToLowerInvariant())
                    && string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase)).ToList();
                return files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == parts[i]) ?? files.FirstOrDefault();
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text
        {
            get
            {
                int bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, bom, data.Length - bom);
            }
        }
        public byte[] bytes => data;
        public override string ToString() => text;
    }
}
