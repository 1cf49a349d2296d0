// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a readable text file, prefs.txt, in Application.persistentDataPath. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// One line per key, sorted by name: "int NAME=VALUE", "float NAME=VALUE" (invariant culture) or
    /// "string NAME=VALUE" (backslash and newline escaped). Loaded on first use, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static SortedDictionary<string, object> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");
        /// <summary>
        /// Has no counterpart in Unity's PlayerPrefs: it drops only the cached dictionary, so the
        /// next access reloads prefs.txt, and the file itself is kept.
        /// </summary>
        internal static void ResetState() { values = null; }

        static SortedDictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new SortedDictionary<string, object>(StringComparer.Ordinal);
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    int sp = line.IndexOf(' '), eq = sp < 0 ? -1 : line.IndexOf('=', sp);
                    if (sp < 0 || eq < 0) continue;
                    string kind = line.Substring(0, sp), key = Unescape(line.Substring(sp + 1, eq - sp - 1)), v = line.Substring(eq + 1);
                    if (kind == "int" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
                    else if (kind == "float" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f;
                    else if (kind == "string") values[key] = Unescape(v);
                }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e");
        static string EscapeValue(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
            }
            return sb.ToString();
        }

        static void Write()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string k = Escape(kv.Key);
                if (kv.Value is int i) sb.Append("int ").Append(k).Append('=').Append(i.ToString(CultureInfo.InvariantCulture));
                else if (kv.Value is float f) sb.Append("float ").Append(k).Append('=').Append(f.ToString("R", CultureInfo.InvariantCulture));
                else sb.Append("string ").Append(k).Append('=').Append(EscapeValue((string)kv.Value));
                sb.Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        static void Set(string key, object v) { if (key == null) return; Values[key] = v; Write(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => key != null && Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => key != null && Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => key != null && Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => key != null && Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (key != null && Values.Remove(key)) Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
        public static void Save() { Write(); }

    }
}
