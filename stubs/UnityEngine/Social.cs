// Stand-in for the Unity engine (UnityEngine, UnityEngine.SocialPlatforms): a social platform that is never signed in;
// reported progress is answered false. Not Unity's code.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
    public interface ISocialPlatform
    {
        void ShowAchievementsUI();
    }

    internal sealed class OfflineUser : ILocalUser
    {
        public bool authenticated => false;
        public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
    }

    internal sealed class OfflinePlatform : ISocialPlatform
    {
        public ILocalUser localUser { get; } = new OfflineUser();
        public void ShowAchievementsUI() { }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly OfflinePlatform platform = new OfflinePlatform();
        public static ISocialPlatform Active => platform;
        public static ILocalUser localUser => platform.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
    }
}
