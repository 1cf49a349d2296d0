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
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedUnscaledTime => unscaledTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float smoothDeltaTime => deltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }
        public static int renderedFrameCount => frameCount;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        public static int captureFramerate { get; set; }

        internal static void BeginFrame(float step)
        {
            frameCount++;
            deltaTime = step * scale;
            fixedDeltaTime = step * scale;
            unscaledDeltaTime = step;
            time += deltaTime;
            fixedTime = time;
            timeSinceLevelLoad += deltaTime;
            unscaledTime += step;
            realtimeSinceStartup += step;
        }

        internal static void ResetState()
        {
            scale = 1f; time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            fixedDeltaTime = EngineLoop.FixedStep; frameCount = 0;
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static bool developerConsoleVisible { get; set; }
        static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture))); }
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogFormat(Object context, string format, params object[] args) => LogFormat(format, args);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => LogWarningFormat(format, args);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => LogErrorFormat(format, args);
        public static void LogException(Exception exception) => Write("Error: ", exception);
        public static void LogException(Exception exception, Object context) => Write("Error: ", exception);
        public static void Assert(bool condition) { if (!condition) Write("Error: ", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Error: ", message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
    }
}
