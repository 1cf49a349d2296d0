/*
 * Challenge and helper tests start mission 0302 or 0500 in process, attach the component under
 * test and step the engine loop. They then read the end message, menu view, HUD labels or object
 * state that results. The low-fly cases freeze the state manager, so the altitude, sea flag and
 * distance stay exactly as set. The remaining tests cover slalom gates, the stop zone, the world
 * map, the level cache, math helpers and the close-call marker. The stop-zone test puts back the
 * detector's static fields so later tests do not inherit them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    /// <summary>Mission 0302 in flight with the low-fly challenge, the flight state held as given.</summary>
    static (Level_Replay, ChallengerController_LowFly) LowFly(float altitude, bool overSea)
    {
        Level_Replay level = Flight.Start(3, 2);
        StateManager state = StateManager.ActiveStateManager;
        // Disabling the state manager stops its per-frame update, so the values set below are the
        // ones the challenge reads every frame.
        state.enabled = false;
        state.Altitude = altitude;
        state.IsOverSea = overSea;
        return (level, Flight.Add<ChallengerController_LowFly>());
    }

    [Fact]
    public void LowFlyEndsAFlightAboveThreeHundredFeetWithTheLocalizedReason()
    {
        Level_Replay level = Flight.Start(3, 2);
        Flight.Add<ChallengerController_LowFly>();
        // At 390 frames the failure has not yet fired; by 420 it has, which shows a delay between
        // being too high and ending the flight.
        EngineLoop.Run(390);
        Assert.False(MenuMaster.instance.ActiveMenuView is MenuViewEnd);
        EngineLoop.Run(30);
        Assert.IsType<MenuViewEnd>(MenuMaster.instance.ActiveMenuView);
        Assert.Equal(Localization.Get("challenge_failfor_toohigh"), level.EndMessage);
    }

    [Fact]
    public void LowFlyTooHighIsReportedBeforeOverSeaAndAShortStretchIsForgiven()
    {
        // 300 ft is 91.44 m, so 100 is above the limit while 50 and 90 are below. At 100 over sea,
        // the too-high reason wins over the sea reason.
        var (level, _) = LowFly(100f, true);
        EngineLoop.Run(450);
        Assert.Equal(Localization.Get("challenge_failfor_toohigh"), level.EndMessage);

        (level, _) = LowFly(50f, true);
        EngineLoop.Run(450);
        Assert.Equal(Localization.Get("challenge_failfor_oversea"), level.EndMessage);

        (level, _) = LowFly(100f, false);
        // After 150 frames above the limit the aircraft drops to 90 m, under 91.44, before the
        // failure delay runs out, so no end message is set.
        EngineLoop.Run(150);
        StateManager.ActiveStateManager.Altitude = 90f;
        EngineLoop.Run(400);
        Assert.Equal("", level.EndMessage);
    }

    [Fact]
    public void LowFlyCompletesAtTimeZeroScoringTheDistanceAndKeepsItsStarsForTheRank()
    {
        var (level, lowFly) = LowFly(50f, false);
        // Three seconds of challenge time run out within 160 frames, and completion at zero shows
        // the flown distance 4321 as the current value.
        lowFly.challengeTime = 3f;
        lowFly.targetValue = 6000f;
        StateManager.ActiveStateManager.distanceFlied = 4321f;
        EngineLoop.Run(160);
        Assert.Equal("4321", lowFly.guiChallenger.currentValue.text);
        Assert.Equal("Win", MenuMaster.instance.ActiveMenuView.name);
        // A 4321 result against a 6000 target is expected to total two stars across all
        // challengers.
        Assert.Equal(2, ChallengerBase.getSumOfStarsOf(ChallengerBase.getAllChallengers()));
    }

    /// <summary>
    /// Builds a trigger gate 200 by 200 wide and 10 deep. Its renderer gets the pass material, and
    /// index and total give its place in the course.
    /// </summary>
    static SlalomPathCollider Gate(int index, int total, Vector3 position)
    {
        var gate = new GameObject("Gate" + index);
        gate.transform.position = position;
        var box = gate.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(200f, 200f, 10f);
        gate.AddComponent<MeshRenderer>();
        var slalom = gate.AddComponent<SlalomPathCollider>();
        slalom.index = index;
        slalom.total = total;
        return slalom;
    }

    [Fact]
    public void SlalomGatesPassedByTheNoseCountAndTheLastOneWins()
    {
        Level_Replay level = Flight.Start(3, 2);
        Transform aircraft = level.ActiveAircraft.transform;
        // The three gates sit 150, 300 and 450 units ahead along the aircraft's forward axis, so
        // level flight passes them in order.
        var gates = Enumerable.Range(0, 3).Select(i => Gate(i, 3, aircraft.position + aircraft.forward * (150f + 150f * i))).ToArray();
        var slalom = Flight.Add<ChallengerController_Slalom>();
        EngineLoop.Run(10);
        // The target shown is the gate total, 3.
        Assert.Equal("3", slalom.guiChallenger.targetValue.text);
        EngineLoop.Run(300);
        // After the last gate, the next index points one past it, at 3.
        Assert.Equal(3, slalom.nextRectIndex);
        Assert.Equal("3", slalom.guiChallenger.currentValue.text);
        // Each passed gate's material is replaced. Unity names an instanced material after its
        // source, hence StartsWith.
        Assert.All(gates, g => Assert.StartsWith("passMaterial", g.GetComponent<Renderer>().material.name));
        Assert.Equal("Win", MenuMaster.instance.ActiveMenuView.name);
    }

    [Fact]
    public void AGateAheadSkipsTheOnesBetweenWhichCountNothingWhenPassedLater()
    {
        Flight.Start(3, 2);
        var slalom = Flight.Add<ChallengerController_Slalom>();
        EngineLoop.Run(1);
        // Passing 0 and then 2 skips 1, so the next index is 3 and the count is 2; passing 1
        // afterwards adds nothing. Completion waits for gate 3, the last of 4.
        slalom.notifyPass(0, 4);
        slalom.notifyPass(2, 4);
        slalom.notifyPass(1, 4);
        Assert.Equal(3, slalom.nextRectIndex);
        Assert.Equal("2", slalom.guiChallenger.currentValue.text);
        Assert.False(slalom.isCompleted);
        slalom.notifyPass(3, 4);
        Assert.True(slalom.isCompleted);
    }

    [Fact]
    public void AStopZoneAroundTheStoppedNoseAccomplishesTheReachZoneStep()
    {
        Level_Replay level = Flight.Start(5, 0);
        var zone = new GameObject("Zone");
        // The 100-unit box is centred on the aircraft, so its nose is inside from the first frame.
        zone.transform.position = level.ActiveAircraft.transform.position;
        var box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(100f, 100f, 100f);
        zone.AddComponent<StopZoneDetector>().zoneTag = "Gate";
        var step = new LevelStep_ReachZone(null, "Gate", null, null, null);
        Assert.False(step.isAccomplished());
        EngineLoop.Run(5);
        Assert.True(step.isAccomplished());
        // These static fields carry the zone state across objects, so they are put back for later
        // tests.
        StopZoneDetector.aircraftIsInside = false;
        StopZoneDetector.currentZoneTag = string.Empty;
        StopZoneDetector.zoneDetector = null;
    }

    [Fact]
    public void TheWorldMapShowsTheAirportNameZoomsInAndDrawsItsGrid()
    {
        Menu.Start();
        var map = Flight.Add<MapManager>();
        var menuMap = Flight.Add<MenuMapManager>();
        var lines = Flight.Add<MapLines>();
        RW_Airport lepa = RW_Main.getAirport("LEPA");
        menuMap.initFromAirport("Mission", lepa, true);
        EngineLoop.Run(2);
        // Two frames after init the map texture is still about 450 wide (within 50). After 100
        // more it has zoomed to 1200.
        Assert.Equal(450f, menuMap.texture.width, 50f);
        EngineLoop.Run(100);
        Assert.Equal("Mission - " + lepa.Name, menuMap.airportTitle.GetComponent<UILabel>().text);
        Assert.Equal(1200, menuMap.texture.width);
        // The grid for this airport is expected to draw 53 line objects under MapLines.
        Assert.Equal(53, lines.transform.childCount);

        // On a polar map, a restart of MapLines draws no lines and disables the component.
        map.Polar = true;
        lines.Start();
        EngineLoop.Run(1);
        Assert.Equal(0, lines.transform.childCount);
        Assert.False(lines.enabled);
    }

    [Fact]
    public void LevelCacheHandsASceneObjectOutOnceThenCopiesOrLoads()
    {
        Support.Fresh();
        var gate = new GameObject("Gate");
        var cache = Flight.Add<LevelCache>();
        cache.cachedObjects = new[] { gate };
        Vector3 at = new Vector3(1f, 2f, 3f);
        // The first request for a cached scene object's name hands that object out, moved to the
        // given pose. The next request for the same name loads a new one from the resource path.
        Assert.Same(gate, cache.GetInstance("Gate", "Objects/Gate", at, Quaternion.identity));
        Assert.Equal(at, gate.transform.position);
        GameObject loaded = cache.GetInstance("Gate", "Objects/Gate");
        Assert.NotSame(gate, loaded);
        Assert.NotNull(loaded);
        // Handing the object out leaves no preinstalled control under its name.
        Assert.Null(cache.GetPreInstalledControls("Gate"));

        var template = new GameObject("Tree");
        cache.cachedObjects = new[] { gate, template };
        // GetCopy clones the cached template, so Unity's "(Clone)" suffix appears, and the
        // template itself stays available as the preinstalled control.
        GameObject copy = cache.GetCopy("Tree", "Objects/Tree");
        Assert.Equal("Tree(Clone)", copy.name);
        Assert.Same(template, cache.GetPreInstalledControls("Tree"));
    }

    [Fact]
    public void SolarZenithIntersectionAndResizeBicubicGiveKnownValues()
    {
        // Noon on 1 January 2000 is day 0. Midnight on 1 March is 31 + 29 days after midnight on 1
        // January (2000 is a leap year), minus the half day to noon: 59.5.
        Assert.Equal(0f, SolarZenith.ConvertToJulian2000(new DateTime(2000, 1, 1, 12, 0, 0)));
        Assert.Equal(59.5f, SolarZenith.ConvertToJulian2000(new DateTime(2000, 3, 1)));
        // The zenith must fall within 23.6 degrees of 90.
        Assert.InRange(SolarZenith.ComputeSolarZenith(90f, 0f), 66.4f, 113.6f);
        // With points and direction vectors, the origin along (2,0,0) meets (1,-1,0) along (0,2,0)
        // at (1,0,0). Shortening the first vector to 0.5 stops short of x=1, so there is no hit.
        // Lifting the second line to z=1 makes the lines skew.
        Assert.True(Intersection.LineLineIntersection(out Vector3 hit, Vector3.zero, new Vector3(2f, 0f, 0f), new Vector3(1f, -1f, 0f), new Vector3(0f, 2f, 0f)));
        Assert.Equal(new Vector3(1f, 0f, 0f), hit);
        Assert.False(Intersection.LineLineIntersection(out hit, Vector3.zero, new Vector3(0.5f, 0f, 0f), new Vector3(1f, -1f, 0f), new Vector3(0f, 2f, 0f)));
        Assert.False(Intersection.LineLineIntersection(out hit, Vector3.zero, new Vector3(2f, 0f, 0f), new Vector3(1f, -1f, 1f), new Vector3(0f, 2f, 0f)));

        // A uniform 0.5 height and a noise of 1 everywhere mean each sample depends only on
        // whether the cities map marks that spot.
        var flat = new Texture2D(144, 144);
        flat.SetPixels(Enumerable.Repeat(new Color(0.5f, 0f, 0f), 144 * 144).ToArray());
        float[] noise = Enumerable.Repeat(1f, 65 * 65).ToArray();
        var cities = new Texture2D(512, 512);
        Assert.Equal(1f, ResizeBicubic.Resize(flat, noise, cities, 0f, 0f)[32, 32], 3);   // the height plus its full noise
        cities.SetPixels(Enumerable.Repeat(Color.white, 512 * 512).ToArray());
        Assert.Equal(0.5f, ResizeBicubic.Resize(flat, noise, cities, 0f, 0f)[64, 0], 3);   // a city takes the noise away
    }

    [Fact]
    public void CloseCallMarkerTakesTheLevelsTargetFollowsItAndPinsToTheEdgeBehind()
    {
        Level_Replay level = Flight.Start(3, 2);
        ChallengerCloseCallTarget target = Flight.Add<ChallengerCloseCallTarget>();
        TargetFollower marker = Flight.Add<TargetFollower>();
        marker.target = null;   // as the marker's prefab leaves it: it takes the level's close-call target
        Camera ui = new GameObject("UI Root").AddComponent<Camera>();
        marker.uicamera = ui.gameObject.AddComponent<UICamera>();
        ui.orthographic = true;
        ui.orthographicSize = 1f;
        EngineLoop.Run(2);
        // The null target is filled with the level's close-call target within two frames.
        Assert.Same(target.transform, marker.target);

        Transform eye = level.getActiveCamera().transform;
        // With the target 100 units straight ahead of the camera, the marker sits near the middle
        // of the UI viewport.
        target.transform.position = eye.position + eye.forward * 100f;
        EngineLoop.Run(1);
        Vector3 onScreen = ui.WorldToViewportPoint(marker.transform.position);
        Assert.InRange(onScreen.x, 0.4f, 0.6f);
        Assert.InRange(onScreen.y, 0.4f, 0.6f);

        // Once the target is behind the camera, the marker is pinned to the screen edge, more than
        // 0.49 from centre on at least one axis.
        target.transform.position = eye.position - eye.forward * 100f + eye.right * 30f;
        EngineLoop.Run(1);
        Vector3 pinned = ui.WorldToViewportPoint(marker.transform.position);
        Assert.True(Mathf.Abs(pinned.x - 0.5f) > 0.49f || Mathf.Abs(pinned.y - 0.5f) > 0.49f, "marker at " + pinned);
    }
}
