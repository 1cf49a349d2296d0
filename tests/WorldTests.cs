/*
 * Checks the world and weather in chapter 3, mission 2: loading of the HD zone, coordinates
 * derived from position, the Start view background, the sea, lights and wind in flight, the meteo
 * editor controls, and the time editor. Most tests open the mission through Flight. They then add
 * the editor and HUD components they need on separate objects and drive them with the messages UI
 * controls send.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Returns the text of the UILabel on the component's object, as the HUD shows it.
    /// </summary>
    static string Text(Component c) => c.GetComponent<UILabel>().text;

    [Fact]
    public void TheLevelLoadsItsHdZonePartByPartThenTheRunwayIlsCarriesTheMissionReference()
    {
        // Passing EL_Mission0302 to the host opens that level. StartLevel is clicked after ten
        // frames and the dump is taken five frames later.
        string output = Support.Host(Support.NewDataDir(), "frames 10\nclick StartLevel\nframes 5\ndump\nquit\n", "EL_Mission0302");
        // Carriage returns are removed so the expected lines match on any platform.
        Assert.Contains("Level: world 25%\nLevel: world 50%\nLevel: world 75%\nLevel: world 100%\nLevel: world loaded", output.Replace("\r", ""));
        Assert.Contains("      Terrain04(Clone)", output);
        Assert.Contains("      Elements(Clone)", output);
        Assert.Contains("      CloudHD(Clone)", output);
        // The runway ILS object is expected to hold a MissionReference child.
        Assert.Contains("  ILS_LEPA_0\n    MissionReference", output.Replace("\r", ""));
    }

    [Fact]
    public void CurrentLatitudeAndLongitudeFollowTheAircraftNorthAndEast()
    {
        Level_Replay level = Flight.Start(3, 2);
        RW_WorldManager world = RW_WorldManager.instance;
        float lat = world.CurrentZoneHD.Latitude, lon = world.CurrentZoneHD.Longitude;
        // This puts the aircraft 8500 m east and 11100 m north, close to 0.1 degree each way at
        // that latitude.
        level.ActiveAircraft.transform.position = new Vector3(8500f, 400f, 11100f);
        EngineLoop.Run(1);
        // Near 39.5 N a degree of latitude is about 111 km, of longitude about 85 km.
        Assert.InRange(world.CurrentLatitude - lat, 0.0995f, 0.1005f);
        Assert.InRange(world.CurrentLongitude - lon, 0.0985f, 0.1005f);
        // Converting the coordinates back must land within about 30 m of the aircraft.
        Vector3 back = world.WorldPositionFromCoords(world.CurrentLatitude, world.CurrentLongitude);
        Assert.InRange(back.x, 8480f, 8540f);
        Assert.InRange(back.z, 11080f, 11140f);
    }

    [Fact]
    public void TheStartScreenShowsTheBlurredViewAndInFlightTheSeaLightsAndWindFollow()
    {
        // LoadingTexture is static, so it is cleared here to make the Start view supply the
        // blurred texture, and cleared again at the end.
        Master.LoadingTexture = null;
        Level_Replay level = Flight.Open(3, 2);
        EngineLoop.Run(3);
        MenuViewStart start = Menu.View<MenuViewStart>();
        Assert.Equal("Blur", start.Background.mainTexture.name);
        Assert.Same(start.Background.mainTexture, Master.LoadingTexture);

        start.StartLevel();
        level.UpdateWindSetting(20f, 90f);
        GameObject lights = GameObject.Find("LightsGroup");
        // Eight samples taken 25 frames apart must see the lights both on and off.
        var lit = Enumerable.Range(0, 8).Select(_ => { EngineLoop.Run(25); return lights.activeSelf; }).Distinct().Count();
        Assert.Equal(2, lit);
        Vector3 sea = level.Ocean.transform.position, aircraft = level.ActiveAircraft.transform.position;
        // The sea follows the aircraft in x and z only.
        Assert.Equal(new Vector2(aircraft.x, aircraft.z), new Vector2(sea.x, sea.z));
        Assert.Equal(20f, GameObject.Find("Wind").GetComponent<WindZone>().windMain);
        Master.LoadingTexture = null;
    }

    [Fact]
    public void WeatherPresetAndWindDialSetTheWindTheHudShows()
    {
        Level_Replay level = Flight.Start(3, 2);
        var editor = Flight.Add<InGameMeteoEditor>();
        var preset = Flight.Add<MeteoEditorSelectMeteo>();
        preset.MeteoEditor = editor;
        // Preset index 2 is expected to give 20 knots, read from the HUD after 30 frames.
        preset.meteoIndex = 2;
        var amount = Flight.Add<GUI_Wind_Amount>();
        preset.OnClick();
        EngineLoop.Run(30);
        Assert.Equal("20 KNOTS", Text(amount));

        var dial = Flight.Add<MeteoEditorWindForceRotor>();
        dial.editor = editor;
        // Turning the wind dial switches the editor to WindForce. 60 degrees is expected to give
        // 25 knots, and 400 degrees 30 knots.
        dial.SendMessage("OnRotate", 60f);
        Assert.Equal(InGameMeteoEditor.Mode.WindForce, editor.currentMode);
        Assert.Equal(25f, level.WindForce, 3);
        dial.SendMessage("OnRotate", 400f);
        EngineLoop.Run(30);
        Assert.Equal("30 KNOTS", Text(amount));
    }

    [Fact]
    public void WindDirectionWrapsNegativeAnglesAndTheHeadingNeedleShowsIt()
    {
        Level_Replay level = Flight.Start(3, 2);
        var editor = Flight.Add<InGameMeteoEditor>();
        var heading = Flight.Add<GUI_Wind_Heading>();
        // Half force gives 15 knots, and -90 degrees wraps to 270.
        editor.WindForceChange(0.5f);
        editor.WindDirectionChange(-90f);
        Assert.Equal(270f, level.WindWorldDirection);
        Assert.Equal(15f, level.WindForce);
        Vector3 wind = level.ActiveAircraft.wind;
        // 15 knots at 0.514444 m/s per knot is 7.72 m/s, expected along negative x for a 270
        // degree wind.
        Assert.Equal(-15f * 0.514444f, wind.x, 2);
        var needle = Flight.Add<MeteoEditorWindRotor>();
        needle.editor = editor;
        // Turning the needle dial by 120 is expected to leave the direction at 30 degrees.
        needle.SendMessage("OnRotate", 120f);
        Assert.Equal(30f, level.WindWorldDirection, 2);
        heading.UpdateNow();
        float yaw = StateManager.ActiveStateManager.AircraftEulerAngles.y;
        // The needle turns to the aircraft's yaw minus the wind direction, wrapped into the range
        // 0 to 360.
        Assert.Equal(Mathf.Repeat(yaw - 30f, 360f), heading.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void TimeEditorShowsUtcAndLocalTimeByLongitudeAndClosesWhenLeftAlone()
    {
        Flight.Start(3, 2);
        RW_WorldManager.instance.TerrainManagerHD.enabled = false;
        TOD_Sky.Instance.Cycle.DateTime = new DateTime(2000, 6, 15, 23, 30, 0, DateTimeKind.Utc);
        var editor = Flight.Add<InGameTimeEditor>();
        editor.InGameView.TimeInterface = editor.gameObject;
        // The expected values fit whole hours of longitude/15, truncated toward zero: 44.9 gives
        // +2 hours and 01:30, while -20 gives -1 hour and 22:30.
        RW_WorldManager.instance.CurrentLongitude = 44.9f;
        editor.TimeChanged();
        Assert.Equal("23:30 UTC", editor.utcLabel.text);
        Assert.Equal("01:30", editor.lclLabel.text);
        RW_WorldManager.instance.CurrentLongitude = -20f;
        // The local label refreshes by itself over these frames, without another TimeChanged.
        EngineLoop.Run(100);
        Assert.Equal("22:30", editor.lclLabel.text);
        // After the last change, the editor stays open for 100 frames and has closed by frame 130.
        editor.TimeChanged();
        EngineLoop.Run(100);
        Assert.True(editor.gameObject.activeSelf);
        EngineLoop.Run(30);
        Assert.False(editor.gameObject.activeSelf);
    }
}
