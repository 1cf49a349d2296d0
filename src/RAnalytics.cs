using UnityEngine;
using UnityEngine.Events;

using GameAnalyticsSDK;

/// <summary>
/// Questo script gestisce le analytics durante il gioco 
/// per poter utilizzare questo script non serve altro che chiamare il metodo statico DesignEvents mostrato di seguito 
/// </summary>


public class RAnalytics : MonoBehaviour
{


    /// <summary>
    /// The first two labels are always included, so a design event has two to five parts.
    /// </summary>
    public static void DesignEvents(string a, string b, string c = null, string d = null, string e = null)
    {
        // Joins labels with colons, skipping null ones: ("Menu", "Play", null, "Level2") gives
        // "Menu:Play:Level2". An empty string is not skipped and adds an empty segment.
        string value = a + ":" + b;
        if (c != null)
            value += ":" + c;
        if (d != null)
            value += ":" + d;
        if (e != null)
            value += ":" + e;

        GameAnalytics.NewDesignEvent(value);
    }
    /// <summary>
    /// SECLECT THE PLAFORM ON WHICH YOU WANT TO RUN SCRIPT / PIATTAFORMA SU CUI SI VUOLE FAR GIRARE IL GIOCO 
    /// </summary>
    public static readonly RuntimePlatform runtimePlatform = RuntimePlatform.Android;

    //IMPOSTARE IL GAMEKEY DI GAMEANALYTIC PER POTER AVERE ANALITCS VERE A PROPRIO PIACIMENTO IN TRAMITE SDK 
    public static readonly string  gameKey = "YOUR_GAME_KEY";
    //IMPOSTARE IL SECRETKEY DI GAMEANALYTIC PER POTER AVERE ANALITCS VERE A PROPRIO PIACIMENTO IN TRAMITE SDK 
    public static readonly string secretKey = "YOUR_SECRET_KEY";

    public bool showDebug = true;


}
