/*
 * Flies campaign missions in xUnit tests: Pilot.Fly goes through the menus as a player would,
 * seeds UnityEngine.Random with 7 and returns the active aircraft, and every test calls it before
 * any other helper. The tests then hold keys, click or slide cockpit controls by name, or set the
 * aircraft's flaps, position and velocity directly. They advance frames with EngineLoop.Run or
 * EngineLoop.Frame and assert on the aircraft's state, its flap and stall figures, its landing
 * outcome, PlayerPrefs keys and the menu view that follows.
 */
using UnityEngine;
using Xunit;

public class AircraftTests
{
    [Fact]
    public void FullThrottleRollsTheAircraftAndTheStickBackLiftsItOff()
    {
        Aircraft a = Pilot.Fly(5, 2);
        // W is held for 100 frames to reach full throttle; after 700 more frames rolling on that
        // power, the aircraft must still be on the ground (ATERRA) and faster than 60.
        Input.SetKey(KeyCode.W, true);
        EngineLoop.Run(100);
        Input.SetKey(KeyCode.W, false);
        EngineLoop.Run(700);
        Assert.Equal(eAereoState.ATERRA, a.Stato);
        Assert.True(a.Velocita > 60f, "v=" + a.Velocita);
        Input.SetKey(KeyCode.DownArrow, true);
        EngineLoop.Run(300);
        Assert.Equal(eAereoState.INVOLO, a.Stato);
        Assert.True(a.Altitude > 20f, "altitude " + a.Altitude);
    }

    [Fact]
    public void TheAutopilotHoldsItsVerticalSpeedAndADamagedSensorSwitchesItsModeOff()
    {
        Aircraft a = Pilot.Fly(3, 2);
        Pilot.Click("SwitchL");                     // the autopilot panel
        EngineLoop.Run(1);
        Pilot.Slide("3_VS", 2f / 3f);               // +2000 ft/min
        Pilot.Click("3_VS");
        Pilot.Click("3_SPD");
        EngineLoop.Run(300);
        // The expected value is 2000 passed through M.Ft_m and divided by 60, turning a per-minute
        // figure into a per-second one, and the measured vertical speed may differ from it by up
        // to 0.5.
        Assert.Equal(M.Ft_m(2000f) / 60f, StateManager.ActiveStateManager.VerticalSpeed, 0.5f);
        a.damageManager.altitudeSensor.isCurrentyDamaged = true;
        a.damageManager.speedSensor.isCurrentyDamaged = true;
        EngineLoop.Run(1);
        Assert.False(a.AutoPilot.vsOn || a.AutoPilot.spdOn);
    }

    [Fact]
    public void AnEngineFireCutsItsPowerAndItsSwitchPutsItOut()
    {
        Aircraft a = Pilot.Fly(5, 2);
        InputManager.ActiveInputManager.Potenza = 1f;
        EngineLoop.Run(150);
        Engine left = a.goEngineManager[EngineType.sx];
        left.FireEngine();
        EngineLoop.Run(2);
        // With precision 3, xUnit rounds both values to three decimals, so 0.7504 would still
        // pass; the power balance must also turn positive while the left engine's fire effect
        // plays.
        Assert.Equal(0.75f, a.powerResult.powerFactor, 3);
        Assert.True(a.powerResult.powerBalance > 0f && left.fireEffect.isPlaying);
        Pilot.Click("SwitchR");
        Pilot.Click("SwitchR");                     // from the flaps panel to the engines panel
        EngineLoop.Run(1);
        Pilot.Click("1_EngineSwitch1");
        EngineLoop.Run(2);
        Assert.Equal(Engine.EngineState.Off, left.state);
        Assert.False(left.fireEffect.isPlaying);
    }

    [Fact]
    public void Mission0500IsFlownFromTheGroundToItsSuccessKey()
    {
        Aircraft a = Pilot.Fly(5, 0);
        Level_Replay level = Pilot.Level;
        // The pilot does what the current step asks once its radio message is typed out.
        for (int f = 0; f < 5000 && PlayerPrefs.GetInt("el_mission_0500_Success") == 0; f += 10)
        {
            // The loop runs at most 500 passes of 10 frames and ends early once the success key
            // reads 1; while a radio message is still typing, step is null, so both keys are
            // released and nothing is clicked or tapped.
            LevelStep step = Manager.instance.GUIMessage.isProcessingAMessage() ? null : level.CurrentStep;
            bool takeOff = step is LevelStep_TakeOff;
            Input.SetKey(KeyCode.W, takeOff && InputManager.ActiveInputManager.Potenza < 1f);
            // DeltaAngle maps the pitch to -180..180 with nose up negative: an eulerAngles.x of
            // 355 gives -5, so the stick stays back, while 348 gives -12 and releases it; below a
            // speed of 80 the stick is never pulled.
            Input.SetKey(KeyCode.DownArrow, takeOff && a.Velocita > 80f && Mathf.DeltaAngle(0f, a.transform.eulerAngles.x) > -10f);
            if (step is LevelStep_ELChangePanel) Pilot.Click("SwitchR");
            if (step is LevelStep_FlapsUp && a.Flaps > 0f || step is LevelStep_FlapsDown && a.Flaps < 35f) Input.TapKey(KeyCode.F);
            if (step is LevelStep_GearUp && a.LandingGearState == eGearState.DOWN) Input.TapKey(KeyCode.G);
            // Only getEngineSwitch(0) is checked, so all four switches are clicked in one pass
            // while it reads off, and they are not clicked again once it reads on.
            if (step is LevelStep_EngineStartAll && !InputManager.ActiveInputManager.getEngineSwitch(0))
                for (int i = 1; i <= 4; i++) Pilot.Click("1_EngineSwitch" + i);
            EngineLoop.Run(10);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0500_Success"));
        EngineLoop.Run(300);
        Assert.Equal("Win", MenuMaster.instance.ActiveMenuView.name);
        Support.Click("Home");                      // the Win view's button: the hidden End view's Home
        EngineLoop.Run(5);
        Assert.IsType<MenuMasterMenu>(MenuMaster.instance);
    }

    [Theory]
    [InlineData("R30")] [InlineData("R47")] [InlineData("R50")] [InlineData("R57")] [InlineData("R71")] [InlineData("R77")]
    [InlineData("R87")] [InlineData("R138")] [InlineData("R320")] [InlineData("R340")] [InlineData("R380")] // R340: the base bands
    public void EachFlapBandLowersTheStallSpeedAndAddsDragAndLift(string model)
    {
        Aircraft a = Pilot.Fly(3, 2, model);
        Assert.Equal("Aircraft_" + model, a.GetType().Name);
        float[] Band(float lever)
        {
            a.SetFlaps(lever);
            return new[] { a.StallSpeed, a.CoefficienteAerodinamica, a.CoefficientePortanzaFlap };
        }
        // The lever's bands: below 5, 12.5, 20 and 32.5, and from 32.5 up.
        float[] first = Band(0f), last = null;
        // Both ends of a band must give exactly the same three figures, e.g. Band(5) equals
        // Band(12.4); compared with the band below, the stall speed must be strictly lower and the
        // other two figures no lower.
        foreach (float[] band in new[] { new[] { 0f, 4.9f }, new[] { 5f, 12.4f }, new[] { 12.5f, 19.9f }, new[] { 20f, 32.4f }, new[] { 32.5f, 40f } })
        {
            float[] low = Band(band[0]);
            Assert.Equal(low, Band(band[1]));
            if (last != null)
                Assert.True(low[0] < last[0] && low[1] >= last[1] && low[2] >= last[2], model + " at " + band[0]);
            last = low;
        }
        // Going back to a lever of 0 after 40 must restore the figures read at the start, so no
        // band leaves a trace.
        Assert.Equal(first, Band(0f));
    }

    [Fact]
    public void BelowItsStallSpeedTheAircraftStallsAndRecoversOnlyAfterFiveSecondsAboveIt()
    {
        Aircraft a = Pilot.Fly(3, 2);
        Rigidbody body = a.GetComponent<Rigidbody>();
        // At 56 along the nose with full flaps the aircraft must not stall; the same 56 with the
        // flaps up must stall within two frames, and the level must report it.
        a.SetFlaps(40f);
        body.velocity = a.transform.forward * 56f;
        EngineLoop.Run(5);
        Assert.False(a.Stallo);
        a.SetFlaps(0f);
        EngineLoop.Run(2);
        Assert.True(a.Stallo && Pilot.Level.isStallInProgress());
        // Raising the speed to 80 must not end the stall within the next 200 frames but must end
        // it within 60 more, so the recovery delay has to fall between the two.
        body.velocity = a.transform.forward * 80f;
        EngineLoop.Run(200);
        Assert.True(a.Stallo, "recovered before 5 s");
        EngineLoop.Run(60);
        Assert.False(a.Stallo);
    }

    [Theory]
    [InlineData(60f, 1f, true, true)]      // soft: lands at the airport and stops
    [InlineData(60f, 8f, true, false)]     // sinking faster than MaxVerticalLandingSpeed: the legs break
    [InlineData(150f, 3f, true, false)]    // faster than MaxLandingSpeed: the legs wear through
    [InlineData(60f, 1f, false, false)]    // gear up: on the belly
    public void ATouchdownOnTheRunwayIsJudgedByItsSpeedAndTheGear(float speed, float sink, bool gearDown, bool lands)
    {
        Aircraft a = Pilot.Fly(3, 2);
        Pilot.TouchDown(a, "LEPA", speed, sink, gearDown);
        for (int f = 0; f < 700 && a.Stato != eAereoState.ATTERRATOBASE && a.Stato != eAereoState.ESPLOSO; f++) EngineLoop.Frame();
        Assert.Equal(lands ? eAereoState.ATTERRATOBASE : eAereoState.ESPLOSO, a.Stato);
        // The left wheel stays enabled only after a good landing, and a failed landing must open
        // the End view.
        Assert.Equal(lands, a.wheelLeft.enabled);
        if (lands) Assert.Equal("LEPA", a.AtterratoIn);
        else Assert.IsType<MenuViewEnd>(MenuMaster.instance.ActiveMenuView);
    }

    [Fact]
    public void OffTheRunwayAStreetBrakesTheWheelsAndUnpreparedGroundBreaksThem()
    {
        Aircraft a = Pilot.Fly(3, 2);
        Wheel Touch(WheelCollider leg, string surface)
        {
            // Each touch first puts the aircraft back in flight at 70 with a sink of 2, so all
            // three legs are judged from the same approach; each surface is a fresh BoxCollider on
            // an object named only after it.
            a.Stato = eAereoState.INVOLO;
            a.Velocita = 70f;
            a.Velocity = new Vector3(0f, -2f, 70f);
            a.Atterraggio(new GameObject(surface).AddComponent<BoxCollider>(), leg.GetComponent<Wheel>(), new WheelHit());
            return leg.GetComponent<Wheel>();
        }
        Wheel runway = Touch(a.wheelFront, "runway"), street = Touch(a.wheelLeft, "street");
        Touch(a.wheelRight, "grass");
        Assert.True(a.wheelFront.enabled && a.wheelLeft.enabled);
        Assert.Equal(0f, runway.terrianBrake);
        Assert.True(street.terrianBrake > 0f);
        Assert.False(a.wheelRight.enabled);
    }

    [Fact]
    public async System.Threading.Tasks.Task ALandingIsCountedAtTheNearestNamedTagAboveTheGround()
    {
        Aircraft a = Pilot.Fly(3, 2);
        var airport = new GameObject("airport").AddComponent<TargetTag>();
        airport.Name = "LEPA";
        var apron = new GameObject("apron").AddComponent<TargetTag>();   // a tag with no name
        apron.transform.parent = airport.transform;
        var ground = new GameObject("runway").AddComponent<BoxCollider>();
        ground.transform.parent = apron.transform;
        a.Velocity = new Vector3(0f, -1f, 60f);
        // Atterraggio runs on a worker task with a 10 s limit, so a walk up the parents that never
        // ends fails the test instead of hanging it.
        var landing = System.Threading.Tasks.Task.Run(() => a.Atterraggio(ground, a.wheelFront.GetComponent<Wheel>(), new WheelHit()));
        Assert.True(landing == await System.Threading.Tasks.Task.WhenAny(landing, System.Threading.Tasks.Task.Delay(10000)), "the walk up the hierarchy never ends");
        Assert.Equal("LEPA", a.AtterratoIn);
    }
}

/// <summary>
/// How these tests fly: a mission started from the Campaign as a person starts it (optionally with
/// another aircraft model, or with something added to the scene before Start), UnityEngine.Random
/// seeded so that flights repeat; cockpit controls pressed and moved by name.
/// </summary>
static class Pilot
{
    public static Aircraft Fly(int chapter, int mission, string model = null, System.Action beforeStart = null)
    {
        // Menu.Start comes first and the seed of 7 follows, so every random draw from the campaign
        // onwards repeats across runs.
        Menu.Start();
        UnityEngine.Random.InitState(7);
        Menu.View<MenuViewHome>().Campaign();
        MenuViewCampaign campaign = Menu.View<MenuViewCampaign>();
        campaign.SelectChapter(chapter);
        if (model != null) MissionSummary.getMission(chapter, mission).aircraft = model;
        campaign.PlayMission(mission);
        MissionSummary.ResetAll();
        EngineLoop.Run(5);
        beforeStart?.Invoke();
        Menu.View<MenuViewStart>().StartLevel();
        EngineLoop.Run(2);
        return Level.ActiveAircraft;
    }

    /// <summary>Gear down (or left up), power off, full flaps, 3 m over the airport's runway 800 m before its middle.</summary>
    public static void TouchDown(Aircraft a, string airport, float speed, float sink, bool gearDown = true)
    {
        if (gearDown) Input.TapKey(KeyCode.G);
        EngineLoop.Run(150);
        InputManager.ActiveInputManager.Potenza = 0f;
        a.SetFlaps(40f);
        Transform runway = GameObject.Find(airport).transform;
        a.transform.rotation = runway.rotation;
        // For a runway object at (0,0,0) facing +z, the aircraft goes to (0,3,-800), and a speed
        // of 60 with a sink of 1 gives it a velocity of (0,-1,60).
        a.SetPosition(runway.position - runway.forward * 800f + Vector3.up * 3f);
        a.GetComponent<Rigidbody>().velocity = runway.forward * speed + Vector3.down * sink;
    }

    /// <summary>
    /// global:: reaches the Level class, which this property's own name hides; the cast throws when
    /// the active level is not a Level_Replay.
    /// </summary>
    public static Level_Replay Level => (Level_Replay)global::Level.ActiveLevel;

    public static void Click(string control) => Manager.instance.getControl(control).gameObject.SendMessage("OnClick");

    public static void Slide(string control, float value) => Manager.instance.getControl(control).GetComponent<UISlider>().value = value;
}
