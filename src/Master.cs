/*
 * Holds the game's global state in static fields and derives edition, market and device facts from
 * them. The static constructor runs once, on first use of the class: it starts the social login,
 * detects tablets, settles on a supported language, migrates saved preferences when the stored
 * version differs, loads purchases, then builds cultures, the store catalogue and preferences
 * before input keys load. Many settings live both in a static field and in PlayerPrefs, and their
 * setters write through only on change. getUserStat turns mission and star progress into a rank
 * and title, which newThrophy reports as achievements.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;
using System.Linq;

public class Master
{
    public static string Product = "EL";
    public static bool LiteVersion = true;
    /// <summary>
    /// Starts true and is cleared at startup, or after a reset, once any non-empty purchase is
    /// recorded; the detailed map needs it false.
    /// </summary>
    public static bool Ads = true;
    public static bool UnlockAll = false;
    public static eMarket Market = eMarket.GOOGLE;
    public static bool hasAssetBundle = false;
    public static bool MultiCamera = false;
    public static bool EngineStartedAtFlightSimulator = false;
    public static bool Replay = false;

    public static string ActiveMenu = string.Empty;
    public static eGameState GameState = eGameState.MENU;

    /// <summary>
    /// Prefix joined to short ids to form the full product ids kept in PurchasedItems.
    /// </summary>
    public const string PRODUCT_BASE_STRING = "it.cyvavan.extremelandings."; 

    public static string SelectedSceneName = "level1";
    public static PlayBox currentPlayBox = null;
    public static bool AutoStartNext = false;
    
    /// <summary>
    /// newThrophy compares titles against this but never assigns it, and nothing in this class
    /// assigns it either.
    /// </summary>
    public static UserStat LastUserStat;

    public static string MainMenuLevelName = "menu";
    public static string CampaignScenario = "FirstFlight";
    public static string FreeFlightScenario = "Flight_Simulator";
    public static GameObject MenuInGame = null;
    public static GameObject MapInGame = null;
    public static string SearchPublisher = string.Empty;
    public static string Aircraft = "R340";
    public static string ShowedAircraft = "R340";
    /// <summary>
    /// Raised by the Paused setter with a null sender, only when the value actually changes.
    /// </summary>
    public static event EventHandler PausedChanged;
    /// <summary>
    /// SysCulture is always en-US; AppCulture follows the system language and falls back to that
    /// same SysCulture object.
    /// </summary>
    public static CultureInfo SysCulture;
    public static CultureInfo AppCulture;
    public static string CurrentLanguage = "english";
    public static Texture LoadingTexture = null;
    public static bool IntroMusicPlayed = false;
    public static bool SimulationMode = true;


    public static Texture blurTexture;


    /// <summary>
    /// Set by LoadPrefs from the platform: iPhone and Android count as mobile with no keyboard, and
    /// every other platform counts as having a keyboard.
    /// </summary>
    public static bool InputKeyboard = false;
    public static bool IsMobile = false;

    /// <summary>
    /// Rebuilt from scratch on each LoadStoreItems call.
    /// </summary>
    public static List<StoreItem> StoreItems;
    /// <summary>
    /// Copy of Ads taken once in the static constructor, after purchases have had a chance to clear
    /// it; ResetPrefs does not update it.
    /// </summary>
    public static bool OriginalAds = false;
    /// <summary>
    /// Saved in PlayerPrefs as one semicolon-joined string; an empty save splits to a single empty
    /// entry, which the loops below skip.
    /// </summary>
    public static List<string> PurchasedItems;
    public static string CurrentAirport = "LIPX";
    public static bool requestAutoSetMap = true;
    public static string WeatherEngine = "settings";
    /// <summary>
    /// Replaced by LoadPrefs with the stored id, or with a newly generated one on first run.
    /// </summary>
    public static string userid = "UNKNOW";
    public static StoreManager storeManager;
    /// <summary>
    /// Reads a per-aircraft key for the current Aircraft, such as AircraftSetup_DamageR340,
    /// defaulting to 0; it does not read the global key that LoadPrefs seeds.
    /// </summary>
    public static int FlightSimulatorFailureProbability
    {
        get
        {
            return PlayerPrefs.GetInt("AircraftSetup_Damage" + Aircraft, 0);
        }
    }

    /// <summary>
    /// Replaces the purchase list outright rather than merging it, and does not write it to
    /// PlayerPrefs, so the full edition rebuilds it on every start and every reset.
    /// </summary>
    public static void IncludeAllProduct()
    {
        PurchasedItems = new List<string>();
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product1_2_3_4_6_7_8_9");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "scenario5");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_380");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_138");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_47");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_77");
        
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_320");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_57");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_30");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_f18");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_r600");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_50");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_r71");
        PurchasedItems.Add(PRODUCT_BASE_STRING + "product_87");
    }
    

    public static string ProductName
    {
        get
        {
            if (LiteVersion) return "EXTREME LANDINGS";
            else return "EXTREME LANDINGS PRO";
        }
    }

    /// <summary>
    /// True for the two desktop markets only.
    /// </summary>
    public static bool IsStandalone
    {
        get
        {
            return Market == eMarket.MAC || Market == eMarket.WIN;
        }
    }

    public static string BundleIdentifier
    {
        get
        {
            string identifier = string.Empty;

            if (!LiteVersion) identifier = "it.cyvavan.extremelandingspro";
            else identifier = "it.cyvavan.extremelanding";

            return identifier;
        }
    }

    /// <summary>
    /// Picks the store page by edition first, then by market; any market without its own case gets
    /// the generic web page.
    /// </summary>
    public static string MarketUrl
    {
        get
        {
            if (LiteVersion)
            {
                switch (Market)
                {
                    case eMarket.MAC: 
                        return "http://itunes.apple.com/app/id920407469";
                    case eMarket.APPLE:
                        return "http://itunes.apple.com/app/id896180361";
                    case eMarket.GOOGLE: 
                        return "https://play.google.com/store/apps/details?id=it.cyvavan.extremelandings";
                    case eMarket.AMAZON: 
                        return "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.extremelandings";
                    case eMarket.WIN: 
                        return "https://www.microsoft.com/store/p/extreme-landings/9nblggh3t3q0";
                    default: return "http://www.cyvavan.com";
                }
            }
            else
            {
                switch (Market)
                {
                    case eMarket.MAC:
                        return "http://itunes.apple.com/app/id917288997";
                    case eMarket.APPLE:
                        return "http://itunes.apple.com/app/id900404152";
                    case eMarket.GOOGLE: 
                        return "https://play.google.com/store/apps/details?id=it.cyvavan.extremelandingspro";
                    case eMarket.AMAZON:
                        return "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.extremelandingspro";
                    case eMarket.WIN: 
                        return "https://www.microsoft.com/store/p/extreme-landings-pro/9nblggh3t3rx";
                    default: return "http://www.cyvavan.com";
                }
            }
        }
    }

    /// <summary>
    /// Has no body, but calling it still triggers the static constructor on first use, so callers
    /// can force initialization at a chosen moment.
    /// </summary>
    public static void ensureInit()
    {
    }

    public static UserStat getUserStat()
    {
        int scenariosCompleated = 0;
        int campaignCount = ProductScenarioInformations.getCampaignInformations().Length;
        // Each campaign entry is cast to int and shifted down by one to get its mission index; a
        // chapter counts only when exactly six of its missions succeeded.
        for (int product = 0; product < campaignCount; product++) //Chapters
        {
            int successMissions = MissionSummary.getMissions((int)ProductScenarioInformations.getCampaignInformations()[product] - 1).Where(a => a.success).Count();
            if (successMissions == 6) scenariosCompleated++;
        }

        // Caps the rank at 4 to match the title keys pilot_title_0 to pilot_title_4.
        if (scenariosCompleated > 4) scenariosCompleated = 4;

        int starsAquired = ChallengerBase.getSumOfStarsOf(ChallengerBase.getAllChallengers());
        // Integer division: 200 stars give tier 2 and 89 give tier 0; tiers above 4 are capped
        // just below.
        int starTier = starsAquired / 90;

        if (starTier > 4) starTier = 4;
        
        UserStat userstat = new UserStat();
        userstat.scenariosCompleted = scenariosCompleated;
        // newThrophy divides the raw star sum by 90, 180, 270 and 360.
        userstat.starTier = starTier;
        userstat.starsAcquired = starsAquired;
        userstat.title = Localization.Get("pilot_title_" + Mathf.Clamp(scenariosCompleated, 0, 4));

        // Any star tier outranks the chapter title, so 3 chapters with 200 stars yield
        // pilot_title_star2.
        if (starTier > 0)
        {
            userstat.title = Localization.Get("pilot_title_star" + starTier);
        }
        
        return userstat;
    }

    public static UserStat newThrophy()
    {
        UserStat uStat = getUserStat();
        
        // Only this market branch checks that the local user is authenticated before reporting;
        // the next branch reports directly, and other markets report nothing.
        if (Market == eMarket.AMAZON)
        {
            if (Social.localUser.authenticated)
            {
                // Rank k is all or nothing: 100 once at least k chapters are completed, otherwise
                // 0.
                Social.ReportProgress("grp.extremelandings.rank1", uStat.scenariosCompleted > 0 ? 100.0 : 0.0, null);
                Social.ReportProgress("grp.extremelandings.rank2", uStat.scenariosCompleted > 1 ? 100.0 : 0.0, null);
                Social.ReportProgress("grp.extremelandings.rank3", uStat.scenariosCompleted > 2 ? 100.0 : 0.0, null);
                Social.ReportProgress("grp.extremelandings.rank4", uStat.scenariosCompleted > 3 ? 100.0 : 0.0, null);

                // Star k scales the raw sum against 90k stars, then clamps and truncates: 135
                // stars report 100, 75, 50 and 37.
                Social.ReportProgress("grp.extremelandings.star1", (int)Mathf.Clamp(uStat.starsAcquired / 90f * 100f, 0, 100), null);
                Social.ReportProgress("grp.extremelandings.star2", (int)Mathf.Clamp(uStat.starsAcquired / 180f * 100f, 0, 100), null);
                Social.ReportProgress("grp.extremelandings.star3", (int)Mathf.Clamp(uStat.starsAcquired / 270f * 100f, 0, 100), null);
                Social.ReportProgress("grp.extremelandings.star4", (int)Mathf.Clamp(uStat.starsAcquired / 360f * 100f, 0, 100), null);
            }
        }
        else if (Market == eMarket.GOOGLE)
        {
            Social.ReportProgress("GPG_ACHIEVEMENT_RANK1_ID", uStat.scenariosCompleted > 0 ? 100.0 : 0.0, null);
            Social.ReportProgress("GPG_ACHIEVEMENT_RANK2_ID", uStat.scenariosCompleted > 1 ? 100.0 : 0.0, null);
            Social.ReportProgress("GPG_ACHIEVEMENT_RANK3_ID", uStat.scenariosCompleted > 2 ? 100.0 : 0.0, null);
            Social.ReportProgress("GPG_ACHIEVEMENT_RANK4_ID", uStat.scenariosCompleted > 3 ? 100.0 : 0.0, null);

            Social.ReportProgress("GPG_ACHIEVEMENT_STAR1_ID", (int)Mathf.Clamp(uStat.starsAcquired / 90f * 100f, 0, 100), null);
            Social.ReportProgress("GPG_ACHIEVEMENT_STAR2_ID", (int)Mathf.Clamp(uStat.starsAcquired / 180f * 100f, 0, 100), null);
            Social.ReportProgress("GPG_ACHIEVEMENT_STAR3_ID", (int)Mathf.Clamp(uStat.starsAcquired / 270f * 100f, 0, 100), null);
            Social.ReportProgress("GPG_ACHIEVEMENT_STAR4_ID", (int)Mathf.Clamp(uStat.starsAcquired / 360f * 100f, 0, 100), null);
        }

        // A non-null result means the title differs from LastUserStat; an unchanged title returns
        // null.
        if (!uStat.title.Equals(LastUserStat.title)) return uStat;
        else return null;
    }

    /// <summary>
    /// Order matters: purchases must be loaded before Ads is copied into OriginalAds, and
    /// LoadStoreItems reads hasAssetBundle and the version code.
    /// </summary>
    static Master()
    {
        GamecenterStartup.SocialLogin();

        // The field initializer for IsTablet runs before this body, so this assignment is the
        // value that holds.
        IsTablet = calculateTablet();

        Debug.Log("is Tablet:" + IsTablet + " - Width:" + Screen.width + " dpi:" + Screen.dpi);

        // Seeds Unity's random generator with the milliseconds since system start, so runs differ.
        UnityEngine.Random.seed = Environment.TickCount;
        // Lowercases the system language name and keeps only the seven supported ones:
        // ChineseSimplified becomes chinese, and Japanese falls back to english.
        CurrentLanguage = Application.systemLanguage.ToString().ToLower();
        if (CurrentLanguage.Equals("chinesesimplified"))
        {
            CurrentLanguage = "chinese";
        }
        Debug.Log("SYSTEM-LANGUAGE:" + CurrentLanguage);
        switch (CurrentLanguage)
        {
            case "english":
                break;
            case "italian":
                break;
            case "french":
                break;
            case "german":
                break;
            case "spanish":
                break;
            case "chinese":
                break;
            case "russian":
                break;
            default:
                CurrentLanguage = "english";
                break;
        }

        Localization.language = CurrentLanguage;
        // The stored language is overwritten with the system one on every start.
        PlayerPrefs.SetString("Language", CurrentLanguage);

        // A missing Version key means a first install: aircraft that are not new are marked as
        // used, and the default aircraft and weather are seeded.
        if (!PlayerPrefs.HasKey("Version"))
        {
            foreach (KeyValuePair<string, AircraftsData.AircraftData> aircraft in AircraftsData.Aircraft)
            {
                if (!aircraft.Value.isNew) PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + aircraft.Key, 1);
            }

            PlayerPrefs.SetString("Aircraft", "R340");
            PlayerPrefs.SetString("ShowedAircraft", "R340");
            PlayerPrefs.SetString("weathertime", "day");
            PlayerPrefs.SetFloat("weatherclouds", 0.3f);
            PlayerPrefs.SetFloat("weatherfog", 0.0f);
            PlayerPrefs.SetFloat("weatherwind", 0.0f);
        }
        else
        {
            string saveVersion = PlayerPrefs.GetString("Version", "0.0");
            // An upgrade repeats the used-aircraft marking and resets the shown aircraft, but
            // keeps the selected aircraft and the weather.
            if (!saveVersion.Equals(DynamicBuildCode.VersionCode))
            {
                Debug.LogFormat("Update Version from {0}", saveVersion);

                foreach (KeyValuePair<string, AircraftsData.AircraftData> aircraft in AircraftsData.Aircraft)
                {
                    if (!aircraft.Value.isNew) PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + aircraft.Key, 1);
                }

                PlayerPrefs.SetString("ShowedAircraft", "R340");
            }
        }
        // Saved after both branches, so the next start sees the current version and skips
        // migration.
        PlayerPrefs.SetString("Version", DynamicBuildCode.VersionCode);

        PurchasedItems = PlayerPrefs.GetString("PurchasedItems", string.Empty).Split(';').ToList();

        // The full edition gets every product, whatever was saved.
        if (!LiteVersion)
        {
            //Enable all
            IncludeAllProduct();
        }

        foreach (string item in PurchasedItems)
        {
            Debug.LogFormat("purchased:{0}", item);
            // Any non-empty entry turns ads off; empty entries left by the split are ignored.
            if (!string.IsNullOrEmpty(item)) Ads = false;
        }
        
        

        initCulture();
        LoadStoreItems();
        OriginalAds = Ads;
        // Reads the saved aircraft, camera, name and user id into the statics, generating the id
        // on first run.
        LoadPrefs();

        RW_Main.Init();

        InputKeys.Load(true);
    }

    /// <summary>
    /// Tests the aspect ratio first: width over height times 100, truncated, below 177 counts as a
    /// tablet outright; otherwise physical width decides.
    /// </summary>
    private static bool calculateTablet()
    {
        // 2048x1536 gives 133 and is a tablet, while 1920x1080 gives 177 and goes on to the size
        // test; portrait sizes give under 100 and always count as tablets.
        int ratio = (int)(Screen.width / (float)Screen.height*100);

        Debug.Log(String.Format("ISTABLET:width:{0} dpi:{1} aspectRatio:{2}", Screen.width, Screen.dpi,ratio));
       
        //Aspect Ratio 3/2 > 177
        //Aspect Ratio 17/10 > 170
        //Aspect Ratio 7/4 < 175
        if (ratio < 177) return true;
        //If iPhone 5S (and some another phones), 18:9 Screen aspect ratio, dpi:330
        //Inches: 640/330 = 1.942 pollici

        

        if (Screen.dpi == 0)
        {
            //Fast Fix: minimun width for tablet 1024
            return Screen.width >= 1024;
        }
        else
        {
            //1280/160 =8 pollici
            float inches = Screen.width / Screen.dpi;
            
            // With a known dpi, 1920 pixels at 400 dpi is 4.8 inches and not a tablet; with dpi 0,
            // the branch above falls back to a 1024-pixel width threshold.
            return inches >= 5;
        }
    }

    /// <summary>
    /// Searches the container itself and its active descendants, depth first, and returns the first
    /// name match or null.
    /// </summary>
    public static GameObject FindGO(GameObject Container, string Name)
    {
        Transform[] childs = Container.GetComponentsInChildren<Transform>();
        foreach (Transform child in childs)
        {
            if (child.gameObject.name == Name) return child.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Same search as the GameObject overload, but returns the Transform.
    /// </summary>
    public static Transform FindGO(Transform Container, string Name)
    {
        Transform[] childs = Container.GetComponentsInChildren<Transform>();
        foreach (Transform child in childs)
        {
            if (child.name == Name) return child;
        }
        return null;
    }

    /// <summary>
    /// Checks direct children only, active or not, in sibling order, and returns null when none
    /// match.
    /// </summary>
    public static Transform FindInChildrens(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform toReturn = parent.GetChild(i);
            if (toReturn.gameObject.name == name) return toReturn;
        }
        return null;
    }

    /// <summary>
    /// Each entry pairs a product id and a category with the aircraft it unlocks; bundle entries
    /// list their contained ids as the last argument, and the rest pass null. Both the list and the
    /// StoreManager are replaced on each call.
    /// </summary>
    public static void LoadStoreItems()
    {
        StoreItems = new List<StoreItem>();
        string verCode = DynamicBuildCode.VersionCode;
        

        StoreItems.Add(new StoreItem("scenario1", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "R340" }, null));
        StoreItems.Add(new StoreItem("scenario2", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "R340" }, null));
        StoreItems.Add(new StoreItem("scenario3", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "R340" }, null));
        StoreItems.Add(new StoreItem("scenario4", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "R340" }, null));
        StoreItems.Add(new StoreItem("scenario5", "flight simulator", hasAssetBundle, verCode, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }, null));
        StoreItems.Add(new StoreItem("scenario6", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "RU145" }, null));
        StoreItems.Add(new StoreItem("scenario7", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "RN123" }, null));
        StoreItems.Add(new StoreItem("scenario1_2", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "R340" }, null));
        StoreItems.Add(new StoreItem("scenario3_4", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "R340" }, null));
        StoreItems.Add(new StoreItem("scenario1_2_3_4", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "R340" }, new string[] { "scenario1", "scenario2", "scenario3", "scenario4" }));
        StoreItems.Add(new StoreItem("scenario2_3_4", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "R340" }, null));
        StoreItems.Add(new StoreItem("scenario6_7", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "RU145", "RN123" }, null));
        StoreItems.Add(new StoreItem("product8", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "RBJ30" }, null));
        StoreItems.Add(new StoreItem("product9", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "OG60" }, null));
        StoreItems.Add(new StoreItem("product8_9", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "RBJ30", "OG60" }, null));
        StoreItems.Add(new StoreItem(ProductScenarioInformations.PRODUCT6_7_8_9, "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }, new string[] { "scenario6", "scenario7", "product8", "product9" }));
        StoreItems.Add(new StoreItem("product1_2_3_4_6_7_8_9", "scenario", hasAssetBundle, verCode, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }, new string[] { "scenario1", "scenario2", "scenario3", "scenario4", "scenario6", "scenario7", "product8", "product9" }));
        StoreItems.Add(new StoreItem("product_380", "flight simulator", hasAssetBundle, verCode, "scene6resources", new string[] { "R380" }, null));
        StoreItems.Add(new StoreItem("product_fs_380", "flight simulator", hasAssetBundle, verCode, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60", "R380", "R138" }, null));
        StoreItems.Add(new StoreItem("product_138", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R138" }, null));
        StoreItems.Add(new StoreItem("product_47", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R47" }, null));
        StoreItems.Add(new StoreItem("product_77", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R77" }, null));
        StoreItems.Add(new StoreItem("product_fs", "flight simulator", hasAssetBundle, verCode, "scene6resources", new string[0] { }, null));
        StoreItems.Add(new StoreItem("product_fs_all8", "flight simulator", hasAssetBundle, verCode, "scene6resources", new string[0] { }, new string[] { "product_fs", "product_380", "product_380", "product_138", "product_138", "product_47", "product_47", "product_77", "product_77" }));
        StoreItems.Add(new StoreItem("product_320", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R320" }, null));
        StoreItems.Add(new StoreItem("product_57", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R57" }, null));
        StoreItems.Add(new StoreItem("product_30", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R30" }, null));
        StoreItems.Add(new StoreItem("product_f18", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "F18" }, null));
        StoreItems.Add(new StoreItem("product_r600", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R600" }, null));
        StoreItems.Add(new StoreItem("product_50", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R50" }, null));
        StoreItems.Add(new StoreItem("product_r71", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R71" }, null));
        StoreItems.Add(new StoreItem("product_87", "aircraft", hasAssetBundle, verCode, "scene6resources", new string[] { "R87" }, null));

        storeManager = new StoreManager(StoreItems);
    }

    /// <summary>
    /// Reads the system language directly rather than CurrentLanguage, so it accepts both chinese
    /// and chinesesimplified; unlisted languages share the en-US SysCulture.
    /// </summary>
    private static void initCulture()
    {
        SysCulture = new CultureInfo("en-US");
        Debug.Log("SysCulture=" + SysCulture);
        switch (UnityEngine.Application.systemLanguage.ToString().ToLower())
        {
            case "italian":
                AppCulture = new CultureInfo("it-IT");
                break;
            case "french":
                AppCulture = new CultureInfo("fr-FR");
                break;
            case "german":
                AppCulture = new CultureInfo("de-DE");
                break;
            case "spanish":
                AppCulture = new CultureInfo("es-ES");
                break;
            case "chinese":
            case "chinesesimplified":
                AppCulture = new CultureInfo("zh-CN");
                break;
            case "russian":
                AppCulture = new CultureInfo("ru-RU");
                break;
            default:
                AppCulture = SysCulture;
                break;
        }
    }

    public static void ResetPrefs()
    {
        // Language, user id and purchases are captured here because DeleteAll below would erase
        // them.
        string prevLanguage = PlayerPrefs.GetString("Language", "English");
        string prevUserId = userid;
        List<string> prevPurchasedItems = PurchasedItems;

        ChallengerBase.ResetAll();
        MissionSummary.ResetAll();
        
        PlayerPrefs.DeleteAll();
        // LoadPrefs re-seeds the defaults and, with USERID gone, generates a new id; the captured
        // id is restored further down.
        LoadPrefs();

        if (LiteVersion)
        {
            // Restores purchases and saves them again: entries a and b are joined as a;b, and
            // leading empty entries vanish.
            PurchasedItems = prevPurchasedItems;
            foreach (StoreItem item in StoreItems)
            {
                item.RefreshDownloadableContentState();
            }
            string itemsBought = string.Empty;
            foreach (string item in PurchasedItems)
            {
                if (!string.IsNullOrEmpty(itemsBought)) itemsBought += ";";
                itemsBought += item;
                if (!string.IsNullOrEmpty(item)) Master.Ads = false;
            }
            PlayerPrefs.SetString("PurchasedItems", itemsBought);
        }
        else
        {
            // The full edition regains every product in memory only.
            IncludeAllProduct();
        }

        // Marks the non-new aircraft as used again, as on first install.
        foreach (KeyValuePair<string, AircraftsData.AircraftData> aircraft in AircraftsData.Aircraft)
        {
            if (!aircraft.Value.isNew) PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + aircraft.Key, 1);
        }

        CurrentLanguage = prevLanguage;
        PlayerPrefs.SetString("Language", prevLanguage);

        userid = prevUserId;
        PlayerPrefs.SetString("USERID", userid);

        Localization.localizationHasBeenSet = false;
        Localization.language = CurrentLanguage;

        // Input keys reload without the flag passed at startup, then quality settings are set up
        // again.
        InputKeys.Load();
        QualitySet.Init();
    }

    /// <summary>
    /// Seeds only the keys that are missing, so existing choices are kept, then copies the stored
    /// values into the statics.
    /// </summary>
    public static void LoadPrefs()
    {
        //Detect TOUCH input device
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            IsMobile = true;
            InputKeyboard = false;
        }
        else
        {
            IsMobile = false;
            InputKeyboard = true;
        }

        if (!PlayerPrefs.HasKey("TutorialOnStart"))
        {
            PlayerPrefs.SetString("TutorialOnStart", "1");
        }

        if (!PlayerPrefs.HasKey("AudioRadioEnabled"))
        {
            PlayerPrefs.SetString("AudioRadioEnabled", "1");
        }

        if (!PlayerPrefs.HasKey("Aircraft"))
        {
            PlayerPrefs.SetString("Aircraft", "R340");
        }

        if (!PlayerPrefs.HasKey("ShowedAircraft"))
        {
            PlayerPrefs.SetString("ShowedAircraft", "R340");
        }



        if (!PlayerPrefs.HasKey("FlightSimulatorFailureProbability"))
        {
            PlayerPrefs.SetInt("FlightSimulatorFailureProbability", 0);
        }


        if (!PlayerPrefs.HasKey("SelectedTutorial"))
        {
            PlayerPrefs.SetString("SelectedTutorial", "Tutorial1");
        }

        CurrentAirport = PlayerPrefs.GetString("CurrentAirport", "LIPX");

        Aircraft = PlayerPrefs.GetString("Aircraft", "R340");
        ShowedAircraft = PlayerPrefs.GetString("ShowedAircraft", "R340");

        // These backing fields are set directly, bypassing their setters, so nothing is written
        // back; CameraView goes through its setter, which saves it and updates an active level
        // when the value differs.
        sensitivity = PlayerPrefs.GetFloat("Sensitivity", 0.5f);
        username = PlayerPrefs.GetString("PilotName", "pilot");
        serverip = PlayerPrefs.GetString("ServerIP", string.Empty);
        CampaignScenario = PlayerPrefs.GetString("Scenario", "FirstFlight");
        FreeFlightScenario = PlayerPrefs.GetString("FreeFlightScenario", "Flight_Simulator");
        CameraView = PlayerPrefs.GetInt("CameraView", 0);

        // The id is generated only once; reading it back afterwards keeps the field equal to the
        // stored value.
        if (!PlayerPrefs.HasKey("USERID"))
        {
            userid = GetUniqueID();

            PlayerPrefs.SetString("USERID", userid);
        }
        userid = PlayerPrefs.GetString("USERID");
    }

    /// <summary>
    /// Format: version-build_language-hexSeconds-hexTimeMicros-hexRandom. The microseconds since
    /// start take a long, as they pass int.MaxValue about 2147 seconds after start.
    /// </summary>
    public static string GetUniqueID()
    {
        System.Random random = new System.Random();
        // Seconds are counted from a fixed epoch at 08:00 UTC and rounded to the nearest whole
        // number before hex formatting.
        DateTime utc0 = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        double timestamp = (DateTime.UtcNow - utc0).TotalSeconds;
        // The random part lies in 0 to 999999999 and comes from a new clock-seeded System.Random
        // on each call.
        return string.Format("{0}-{1}_{2}-{3}-{4}-{5}", DynamicBuildCode.VersionCode, DynamicBuildCode.BuildCode, Application.systemLanguage, string.Format("{0:X}", Convert.ToInt32(timestamp)), string.Format("{0:X}", Convert.ToInt64(Time.time * 1000000)), string.Format("{0:X}", random.Next(1000000000)));
    }

    private static string serverip = string.Empty;
    /// <summary>
    /// Writes to PlayerPrefs only when the value changes.
    /// </summary>
    public static string ServerIP
    {
        get { return serverip; }
        set
        {
            if (serverip != value)
            {
                serverip = value;
                PlayerPrefs.SetString("ServerIP", serverip);
            }
        }
    }

    private static string username = "PILOT1";
    /// <summary>
    /// Null or empty resets the name to PILOT1 and saves it; a value containing the reserved string
    /// checked below, in any letter case, is ignored and the old name kept.
    /// </summary>
    public static string Username
    {
        get { return username; }
        set
        {
            Debug.Log(value);
            if (username != value)
            {
                if (string.IsNullOrEmpty(value))
                {
                    username = "PILOT1";
                    PlayerPrefs.SetString("PilotName", username);
                }
                else if (!value.ToUpper().Contains("CYVAVAN"))
                {
                    username = value;
                    PlayerPrefs.SetString("PilotName", username);
                }
            }
        }
    }

    private static bool paused = false;
    /// <summary>
    /// Setting the same value does nothing; a change logs, stores and raises PausedChanged.
    /// </summary>
    public static bool Paused
    {
        get
        {
            return paused;
        }
        set
        {
            if (paused != value)
            {
                Debug.Log("SET PAUSED " + value);
                paused = value;
                OnPausedChanged(new EventArgs());
            }
        }
    }
    /// <summary>
    /// Invokes the handlers with a null sender, since there is no instance to pass.
    /// </summary>
    private static void OnPausedChanged(EventArgs e)
    {
        if (PausedChanged != null)
            PausedChanged(null, e);
    }

    private static int cameraView = 0;
    /// <summary>
    /// A change is saved and, when a level is active, applied to its camera view and cockpit.
    /// </summary>
    public static int CameraView
    {
        get
        {
            return cameraView;
        }
        set
        {
            if (cameraView != value)
            {
                cameraView = value;
                PlayerPrefs.SetInt("CameraView", cameraView);
                if (Level.ActiveLevel != null)
                {
                    Level.ActiveLevel.SetView(CameraView);
                    Level.ActiveLevel.ActiveCockpit(true);
                }
            }
        }
    }

    private static float sensitivity = 0;
    /// <summary>
    /// LoadPrefs fills this with a default of 0.5; the setter saves only on change.
    /// </summary>
    public static float Sensitivity
    {
        get
        {
            return sensitivity;
        }
        set
        {
            if (sensitivity != value)
            {
                sensitivity = value;
                PlayerPrefs.SetFloat("Sensitivity", sensitivity);
            }
        }
    }

    /// <summary>
    /// Zero or negative input returns an empty string; 125.5 gives 2 minutes and 5.5 seconds,
    /// formatted 02:05.50.
    /// </summary>
    public static string FormatTime(float seconds)
    {
        string format = string.Empty;
        if (seconds > 0)
        {
            int minutes = Mathf.FloorToInt(seconds / 60);
            float remaningSeconds = seconds - minutes * 60;

            format = string.Format("{0:00}:{1:00.00}", minutes, remaningSeconds);
        }
        return format;
    }

    /// <summary>
    /// Needs quality level 2 or above and ads off, which any purchase or the full edition brings
    /// about.
    /// </summary>
    public static bool isDetailedMapAvailable()
    {
        return QualitySet.GlobalLevel >= 2 && !Ads;
    }

    /// <summary>
    /// Depends only on whether product 5 is purchased.
    /// </summary>
    public static bool isRealMeteoAvailable()
    {
        return ProductScenarioInformations.isProductPurchased(5);
    }


    /// <summary>
    /// Assigned by the static constructor from calculateTablet.
    /// </summary>
    public static bool IsTablet = false;



}
