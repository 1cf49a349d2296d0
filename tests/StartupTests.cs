/*
 * Checks start-up and saved preferences. A separate host process shows what the first menu
 * displays, fresh in-process launches of the game library cover defaults and version migration,
 * and direct Master calls cover reset, ads, rank, user name and time formatting. Each test begins
 * from a new data folder, so nothing saved by another test is read.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartupTests
{
    [Fact]
    public void MenuStartsOnHomeWithPilotFlightTimeAndRank()
    {
        string dir = Support.NewDataDir();
        Support.WritePrefs(dir, "string PilotName=ACE", "float flighttime=7385");
        // The host runs 120 frames, dumps the screen and the preferences, then quits. A flight
        // time of 7385 s shows as 02:03: two hours and three minutes.
        string output = Support.Host(dir, "frames 120\ndump\nprefs\nquit\n");
        Assert.Contains("LblPilotName: ACE", output);
        Assert.Contains("LblFlightHour: 02:03", output);
        Assert.Contains("gradoLabel: pilot_title_0", output);
        string prefs = Support.ReadPrefs(dir);
        // Start-up is expected to write the version, the default aircraft R340 and a user ID into
        // the save.
        Assert.Contains("string Version=", prefs);
        Assert.Contains("string Aircraft=R340", prefs);
        Assert.Contains("string USERID=", prefs);
    }

    [Fact]
    public void FirstLaunchWritesDefaultsNextKeepsThemAndANewVersionMigrates()
    {
        string dir = Support.NewDataDir();
        Assembly first = Support.Launch(dir);
        Assert.Equal("R340", Support.Static(first, "Master", "Aircraft"));
        string prefs = Support.ReadPrefs(dir);
        Assert.Contains("string weathertime=day", prefs);
        Assert.Contains("int AIRCRAFT_IS_USED_R340=1", prefs);

        // A second launch with R47 saved must show R47.
        Support.WritePrefs(dir, prefs.Replace("Aircraft=R340", "Aircraft=R47"));
        Assert.Equal("R47", Support.Static(Support.Launch(dir), "Master", "ShowedAircraft"));

        string version = (string)Support.Static(first, "DynamicBuildCode", "VersionCode");
        // An older saved version makes the next launch reset the shown aircraft to R340, keep the
        // chosen R47, and write the current version back.
        Support.WritePrefs(dir, Support.ReadPrefs(dir).Replace("Version=" + version, "Version=0.9"));
        Assembly migrated = Support.Launch(dir);
        Assert.Equal("R340", Support.Static(migrated, "Master", "ShowedAircraft"));
        Assert.Equal("R47", Support.Static(migrated, "Master", "Aircraft"));
        Assert.Contains("string Version=" + version, Support.ReadPrefs(dir));
    }

    [Fact]
    public void AResetLateInASessionKeepsTheUserId()
    {
        Support.Fresh();
        string id = Master.userid;
        // At 50 frames a second, 110000 frames is 2200 s, and the user ID must survive a reset
        // that late.
        EngineLoop.Run(110000);                     // 2200 s of play
        Master.ResetPrefs();
        Assert.Equal(id, PlayerPrefs.GetString("USERID"));
    }

    [Fact]
    public void APurchaseTurnsAdsOffAndNoneLeavesThemOn()
    {
        string dir = Support.NewDataDir();
        // One saved purchase turns ads off, while an empty folder leaves them on.
        Support.WritePrefs(dir, "string PurchasedItems=" + Master.PRODUCT_BASE_STRING + "product_47");
        Assert.False((bool)Support.Static(Support.Launch(dir), "Master", "Ads"));
        Assert.True((bool)Support.Static(Support.Launch(Support.NewDataDir()), "Master", "Ads"));
    }

    [Fact]
    public void RankCountsEachChapterWithAllSixMissionsWon()
    {
        Support.Fresh();
        Master.ensureInit();
        foreach (int chapter in new[] { 0, 6 })
        {
            // Chapters 0 and 6 get all six missions and chapter 1 gets only one, so two chapters
            // count and the title is pilot_title_2.
            for (int m = 0; m < 6; m++) PlayerPrefs.SetInt(string.Format("el_mission_{0:00}{1:00}_Success", chapter, m), 1);
        }
        PlayerPrefs.SetInt("el_mission_0100_Success", 1);
        // Cached summaries are reset so the new wins are read, and reset again at the end so later
        // tests do not see them.
        MissionSummary.ResetAll();
        UserStat stat = Master.getUserStat();
        Assert.Equal(2, stat.scenariosCompleted);
        Assert.Equal("pilot_title_2", stat.title);
        MissionSummary.ResetAll();
    }

    [Fact]
    public void UsernameRefusesTheStudioNameAndResetsWhenEmpty()
    {
        Support.Fresh();
        Master.Username = "Bob";
        // A name containing the second dot-separated part of PRODUCT_BASE_STRING is refused, so
        // Bob stays.
        Master.Username = "x" + Master.PRODUCT_BASE_STRING.Split('.')[1] + "x";
        Assert.Equal("Bob", Master.Username);
        // An empty name falls back to PILOT1 and is saved that way.
        Master.Username = "";
        Assert.Equal("PILOT1", Master.Username);
        Assert.Equal("PILOT1", PlayerPrefs.GetString("PilotName"));
    }

    [Fact]
    public void FormatTimeShowsMinutesAndHundredthsAndNothingForZero()
    {
        // 125.5 s is 2 min 5.5 s, shown as 02:05.50, while zero shows an empty string.
        Assert.Equal("02:05.50", Master.FormatTime(125.5f));
        Assert.Equal("", Master.FormatTime(0f));
    }
}
