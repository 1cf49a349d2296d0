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

    /// <summary>The host's `click NAME [ARG ...]` in this process.</summary>
    public static void Click(string name, params string[] args) =>
        Type.GetType("Program, Host").GetMethod("Click", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { name, args });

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
    /// <summary>The mission opened from the menu: Campaign, chapter, mission; its Start view shows.</summary>
    public static Level_Replay Open(int chapter, int mission)
    {
        Menu.Start();
        Menu.View<MenuViewHome>().Campaign();
        MenuViewCampaign campaign = Menu.View<MenuViewCampaign>();
        campaign.SelectChapter(chapter);
        campaign.PlayMission(mission);
        EngineLoop.Run(5);
        return (Level_Replay)Level.ActiveLevel;
    }

    /// <summary>The mission opened and started from its Start view, as a person starts it.</summary>
    public static Level_Replay Start(int chapter, int mission)
    {
        Open(chapter, mission);
        Menu.View<MenuViewStart>().StartLevel();
        EngineLoop.Run(2);
        return (Level_Replay)Level.ActiveLevel;
    }

    /// <summary>A scene component on its own object, as the host adds one by name.</summary>
    public static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();
}

/// <summary>A folder standing in for the web (GAME_WEB_DIR): http://host/path reads folder/host/path.</summary>
sealed class Web : IDisposable
{
    public readonly string Dir = Support.NewDataDir();

    /// <summary>Web requests of this process read the folder until disposed.</summary>
    public Web() { Environment.SetEnvironmentVariable("GAME_WEB_DIR", Dir); }
    public void Dispose() { Environment.SetEnvironmentVariable("GAME_WEB_DIR", null); }

    public Web Put(string url, byte[] body)
    {
        string path = Path.Combine(Dir, url.Substring(url.IndexOf("//") + 2));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, body);
        return this;
    }

    public Web Put(string url, string text) => Put(url, System.Text.Encoding.UTF8.GetBytes(text));
}
