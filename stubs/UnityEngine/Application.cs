// Stand-in for the Unity engine (UnityEngine): Application, Screen, SleepTimeout, Handheld and their enums. Not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
        IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15, LinuxEditor = 16,
        WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, WP8Player = 21, BlackBerryPlayer = 22, TizenPlayer = 23,
        PSP2 = 24, PS4 = 25, PSM = 26, XboxOne = 27, SamsungTVPlayer = 28, WiiU = 30, tvOS = 31, Switch = 32
    }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Comes from GAME_DATA_DIR, else a flightgame folder under local application data,
                // and is created on each read; Unity gives its own per-app path.
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "flightgame");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Always LinuxPlayer and, below, always English, unlike Unity, which reports the running
        /// platform and language.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_WEB_DIR")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isPlaying => true;
        public static string productName => "flightgame";
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { EngineLoop.QuitRequested = true; }
        [Obsolete] public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1280 by 720 here, unlike Unity's real screen.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static float dpi => 160f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

}
