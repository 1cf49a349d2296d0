// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are made, not read: a root object named after the
// scene carrying the registered MonoBehaviour (stand-in only: SceneManager.Register). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        internal int index;
        public string name => sceneName ?? "";
        /// <summary>
        /// Scenes are equal here when their names match; Unity's Scene compares the scene handle
        /// instead.
        /// </summary>
        public override bool Equals(object o) => o is Scene s && s.sceneName == sceneName;
        public override int GetHashCode() => (sceneName ?? "").GetHashCode();
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Type>> registered = new List<KeyValuePair<string, Type>>();
        static Scene active;
        static string pending;
        static bool hooked;

        /// <summary>Stand-in only: the MonoBehaviour the scene's root object carries.</summary>
        public static void Register(string sceneName, Type behaviour)
        {
            registered.RemoveAll(kv => kv.Key == sceneName);
            registered.Add(new KeyValuePair<string, Type>(sceneName, behaviour));
        }
        internal static void ResetState() { active = default(Scene); pending = null; loading = false; }

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!hooked) { hooked = true; EngineLoop.AfterFrame += LoadPending; }
            // Outside a frame the scene loads within this call; Unity's LoadScene loads it in the
            // next frame.
            if (!EngineLoop.inFrame && !loading) LoadPending();
        }
        static bool loading;
        static void LoadPending()
        {
            if (loading) return;
            loading = true;
            try { for (int guard = 0; pending != null && guard < 16; guard++) { string s = pending; pending = null; LoadNow(s); } }
            finally { loading = false; }
        }

        static void LoadNow(string sceneName)
        {
            Type type = registered.FirstOrDefault(kv => kv.Key == sceneName).Value ?? EngineLoop.FindType(sceneName, typeof(MonoBehaviour));
            if (type == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            EngineLoop.DestroyScene();
            Time.timeSinceLevelLoad = 0f;
            active = new Scene { sceneName = sceneName, index = Math.Max(0, registered.FindIndex(kv => kv.Key == sceneName)) };
            new GameObject(sceneName).AddComponent(type);
            EngineLoop.SendToAll("OnLevelWasLoaded", active.index);
        }
    }
}
