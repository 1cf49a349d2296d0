// Stand-in for the Unity engine (UnityEngine): RemoteSettings with no server - every key answers its default, and
// ForceUpdate reports an update at once (the cached settings: empty unless a test fills Values). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        /// <summary>Stand-in only: the cached settings, key -> value text (none unless a test adds some).</summary>
        public static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        public static void ForceUpdate() => Updated?.Invoke();
        public static bool WasLastUpdatedFromServer() => false;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static long GetLong(string key, long defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => key != null && Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool GetBool(string key, bool defaultValue = false) => Get(key, defaultValue);
        public static bool HasKey(string key) => key != null && Values.ContainsKey(key);
        public static int GetCount() => Values.Count;
        public static string[] GetKeys() => new List<string>(Values.Keys).ToArray();
        internal static void ResetState() { Updated = null; Values.Clear(); }

        static T Get<T>(string key, T defaultValue)
        {
            if (key == null || !Values.TryGetValue(key, out string v)) return defaultValue;
            try { return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture); }
            catch (Exception) { return defaultValue; }
        }
    }
}
