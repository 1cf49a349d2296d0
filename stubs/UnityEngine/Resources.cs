// Stand-in for the Unity engine (UnityEngine): Resources (text from a Resources folder beside the build, blank
// placeholder prefabs/textures/clips otherwise) and TextAsset. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".bytes", ".json", ".csv", ".xml", "" };
        internal static void ResetState() { loaded.Clear(); }

        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        static TextAsset LoadText(string path)
        {
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(Folder, path.Replace('/', Path.DirectorySeparatorChar) + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        static string LastPart(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string key = type.FullName + ":" + path;
            if (loaded.TryGetValue(key, out Object o) && o) return o;
            o = Make(path, type ?? typeof(Object));
            if (o != null) loaded[key] = o;
            return o;
        }

        static Object Make(string path, Type type)
        {
            string name = LastPart(path);
            if (type == typeof(TextAsset)) return LoadText(path);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (type == typeof(Object)) { TextAsset t = LoadText(path); if (t != null) return t; }
                GameObject prefab = Prefab(path, name);
                if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
                return prefab;
            }
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            if (type == typeof(AudioClip)) return AudioClip.Blank(name);
            // Any path gives a new blank material named after its last part, whereas Unity returns
            // null when no such asset exists.
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            return null;
        }

        static GameObject Prefab(string path, string name)
        {
            string key = typeof(GameObject).FullName + ":" + path;
            if (loaded.TryGetValue(key, out Object o) && o) return (GameObject)o;
            var g = new GameObject(name) { isPrefabAsset = true, placeholder = true };
            loaded[key] = g;
            return g;
        }

        /// <summary>
        /// Nothing is unloaded here and cached entries stay in loaded, unlike Unity, which frees
        /// assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
