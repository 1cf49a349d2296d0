// Stand-in for the Unity engine (UnityEngine): RemoteSettings with no server - every key answers its default, and
// ForceUpdate reports an update at once (the cached settings: empty unless a test fills Values). Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        /// <summary>Stand-in only: the cached settings, key -> value text (none unless a test adds some).</summary>
        public static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        public static void ForceUpdate() => Updated?.Invoke();
        public static string GetString(string key, string defaultValue = "") => key != null && Values.TryGetValue(key, out string v) ? v : defaultValue;
        internal static void ResetState() { Updated = null; Values.Clear(); }
    }
}
