// Stand-in for the Fabric SDK (Crashlytics crash reports, Answers events): recorded and logged, nothing is sent. Not Fabric's code.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        // Stand-in only: what would have been reported, in order.
        public static readonly List<string> Reports = new List<string>();

        public static void RecordCustomException(string name, string reason, string stackTraceString)
        {
            Reports.Add("exception " + name + ": " + reason);
            Debug.Log("[Crashlytics stand-in] exception " + name + ": " + reason);
        }

        // The app is not crashed here: the request is recorded and logged as an error.
        public static void Crash()
        {
            Reports.Add("crash");
            Debug.LogError("[Crashlytics stand-in] Crash() asked; the app keeps running");
        }
    }
}

namespace Fabric.Answers
{
    public static class Answers
    {
        // Stand-in only: the events logged, in order ("LevelEnd CAREER", ...).
        public static readonly List<string> Events = new List<string>();

        public static void LogLevelEnd(string levelName, double? score = null, bool? success = null, Dictionary<string, object> customAttributes = null)
        {
            string e = "LevelEnd " + levelName + (score.HasValue ? " score " + score.Value : "") + (success.HasValue ? " success " + success.Value : "");
            Events.Add(e);
            Debug.Log("[Answers stand-in] " + e);
        }
    }
}
