// Stand-in for the GameAnalytics SDK: design events are recorded and logged, nothing is sent. Not GameAnalytics' code.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        // Stand-in only: the design events sent, in order ("Menu:Play:Level2", "Score:12.5", ...).
        public static readonly List<string> DesignEvents = new List<string>();

        public static void NewDesignEvent(string eventName) => Record(eventName);

        private static void Record(string e)
        {
            DesignEvents.Add(e);
            Debug.Log("[GameAnalytics stand-in] design event " + e);
        }
    }
}
