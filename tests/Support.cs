using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: a clean save folder, a typed host session, and a fresh launch of the game
/// library (its static start-up runs again in a new load context).
/// </summary>
static class Support
{
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "flightgame-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Clean engine and save folder for an in-process test.</summary>
    public static string Fresh()
    {
        string dir = NewDataDir();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        EngineLoop.Reset();
        return dir;
    }

    public static void WritePrefs(string dir, params string[] lines)
    {
        File.WriteAllLines(Path.Combine(dir, "prefs.txt"), lines);
    }

    public static string ReadPrefs(string dir) => File.ReadAllText(Path.Combine(dir, "prefs.txt"));

    /// <summary>Runs the host as a person would, with the typed lines; returns what it printed.</summary>
    public static string Host(string dataDir, string input, params string[] args)
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        foreach (string a in args) start.ArgumentList.Add(a);
        start.Environment["GAME_DATA_DIR"] = dataDir;
        using Process p = Process.Start(start);
        p.StandardInput.Write(input);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        Assert.True(p.WaitForExit(120000), "host did not exit");
        return output;
    }

    /// <summary>A new launch of the game in this process: the library loaded again, statics new.</summary>
    public static Assembly Launch(string dataDir)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        var context = new AssemblyLoadContext("launch", true);
        return context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
    }

    public static object Static(Assembly game, string type, string member)
    {
        Type t = game.GetType(type);
        FieldInfo f = t.GetField(member);
        return f != null ? f.GetValue(null) : t.GetProperty(member).GetValue(null);
    }
}

static class Menu
{
    /// <summary>The menu scene loaded as the host loads it, on a clean save; returns its master.</summary>
    public static MenuMaster Start()
    {
        Support.Fresh();
        Master.ActiveMenu = string.Empty;
        UnityEngine.SceneManagement.SceneManager.Register("menu", typeof(MenuMasterMenu));
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
        EngineLoop.Run(3);
        return MenuMaster.instance;
    }

    public static T View<T>() where T : MenuView => Assert.IsType<T>(MenuMaster.instance.ActiveMenuView);

    public static string Screen()
    {
        var w = new StringWriter();
        EngineLoop.Dump(w);
        return w.ToString();
    }

    public static void Win(int chapter, params int[] missions)
    {
        foreach (int m in missions) PlayerPrefs.SetInt(string.Format("el_mission_{0:00}{1:00}_Success", chapter, m), 1);
        MissionSummary.ResetAll();
    }
}

static class Flight
{
    /// <summary>The mission flown from the menu as a person starts it: Campaign, chapter, mission, Start.</summary>
    public static Level_Replay Start(int chapter, int mission)
    {
        Menu.Start();
        Menu.View<MenuViewHome>().Campaign();
        MenuViewCampaign campaign = Menu.View<MenuViewCampaign>();
        campaign.SelectChapter(chapter);
        campaign.PlayMission(mission);
        EngineLoop.Run(5);
        Menu.View<MenuViewStart>().StartLevel();
        EngineLoop.Run(2);
        return (Level_Replay)Level.ActiveLevel;
    }

    /// <summary>A scene component on its own object, as the host adds one by name.</summary>
    public static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();
}
