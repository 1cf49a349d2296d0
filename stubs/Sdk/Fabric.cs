// Stand-in for the Fabric SDK (Crashlytics crash reports, Answers events): logged, nothing is sent. Not Fabric's code.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void RecordCustomException(string name, string reason, string stackTraceString)
        {
            Debug.Log("[Crashlytics stand-in] exception " + name + ": " + reason);
        }

        // The app is not crashed here: the request is logged as an error.
        public static void Crash()
        {
            Debug.LogError("[Crashlytics stand-in] Crash() asked; the app keeps running");
        }
    }
}

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogLevelEnd(string levelName, double? score = null, bool? success = null, Dictionary<string, object> customAttributes = null)
        {
            string e = "LevelEnd " + levelName + (score.HasValue ? " score " + score.Value : "") + (success.HasValue ? " success " + success.Value : "");
            Debug.Log("[Answers stand-in] " + e);
        }
    }
}
