// Stand-in for the Unity engine (UnityEngine): Time (advanced by EngineLoop, a fixed step per frame) and Debug. Not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

        internal static void BeginFrame(float step)
        {
            frameCount++;
            deltaTime = step * scale;
            // Every frame overwrites fixedDeltaTime with the scaled step, so a value set from
            // outside lasts only until the next frame; Unity keeps the value as set, and timeScale
            // does not change it.
            fixedDeltaTime = step * scale;
            unscaledDeltaTime = step;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void ResetState()
        {
            scale = 1f; time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            fixedDeltaTime = EngineLoop.FixedStep; frameCount = 0;
        }
    }

    public static class Debug
    {
        static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture))); }
        public static void Log(object message) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Error: ", exception);
        public static void LogException(Exception exception, Object context) => Write("Error: ", exception);
    }
}
