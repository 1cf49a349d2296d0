// Stand-in for the Unity engine (UnityEngine, UnityEngine.SocialPlatforms): a social platform that is never signed in;
// reported progress is recorded (stand-in only: Social.Reported) and answered false. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online = 0, OnlineAndAway = 1, OnlineAndBusy = 2, Offline = 3, Playing = 4 }
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
        void ReportProgress(Action<bool> callback);
    }
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
    }

    internal sealed class OfflineUser : ILocalUser
    {
        public string userName => "";
        public string id => "0";
        public bool isFriend => false;
        public UserState state => UserState.Offline;
        public Texture2D image => null;
        public IUserProfile[] friends => new IUserProfile[0];
        public bool authenticated => false;
        public bool underage => false;
        public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        public void LoadFriends(Action<bool> callback) => callback?.Invoke(false);
    }

    internal sealed class OfflinePlatform : ISocialPlatform
    {
        public ILocalUser localUser { get; } = new OfflineUser();
        public void ReportProgress(string id, double progress, Action<bool> callback) => Social.ReportProgress(id, progress, callback);
        public void ReportScore(long score, string board, Action<bool> callback) => Social.ReportScore(score, board, callback);
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void Authenticate(ILocalUser user, Action<bool> callback) => callback?.Invoke(false);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly OfflinePlatform platform = new OfflinePlatform();
        /// <summary>Stand-in only: every ReportProgress, in order (achievement id, percent).</summary>
        public static readonly List<KeyValuePair<string, double>> Reported = new List<KeyValuePair<string, double>>();
        internal static void ResetState() { Reported.Clear(); }
        public static ISocialPlatform Active { get { return platform; } set { } }
        public static ILocalUser localUser => platform.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reported.Add(new KeyValuePair<string, double>(achievementID, progress));
            callback?.Invoke(false);
        }
        public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
    }
}
