/*
 * Mission-flow tests open or start missions 0500 and 0302 and the fast-land mode in process. They
 * drive each through the start view, radio messages, step changes, game over, restart and landing.
 * They check the active level, its steps, the menu view and saved prefs. Shared statics such as
 * Master.Aircraft are put back at the end so later tests start from the default aircraft.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void Mission0500StartsOnTheGroundAtWarsawAndTypesItsFirstMessage()
    {
        // Opened but not yet started, mission 0500 has the aircraft on the ground and the EPWA
        // airport in the scene.
        Assert.Equal(eAereoState.ATERRA, Flight.Open(5, 0).ActiveAircraft.Stato);
        Assert.NotNull(GameObject.Find("EPWA"));
        Flight.Start(5, 0);
        EngineLoop.Run(150);
        Assert.Contains("msg_mss_50_intro1", Manager.instance.GUIMessage.Label.text);
    }

    [Fact]
    public void Mission0302StartsInFlightWithItsStartState()
    {
        Level_Replay level = Flight.Open(3, 2);
        MenuViewStart start = Menu.View<MenuViewStart>();
        start.StartLevel();
        EngineLoop.Run(2);
        Assert.Equal(eAereoState.INVOLO, level.ActiveAircraft.Stato);
        Assert.True(level.ActiveAircraft.transform.position.y > 50f, "y=" + level.ActiveAircraft.transform.position.y);
        Assert.Equal(level.StartPotenza, InputManager.ActiveInputManager.Potenza, 3);
        // The quarter-full tank and the damaged airbrake both come from the mission's start state.
        Assert.Equal(0.25f, level.ActiveAircraft.fuelManager.leftQuantity, 2);
        Assert.True(level.ActiveAircraft.damageManager.airBrake.isCurrentyDamaged);
        EngineLoop.Run(48);
        // A second start press after 50 frames must not restart the mission, so level time stays
        // near 1 s.
        start.StartLevel();                         // pressed again: the mission goes on
        Assert.Equal(1f, level.LevelTime, 1);
    }

    [Fact]
    public void GameOverShowsTheEndViewWithTheReasonAndSavesTheTry()
    {
        Level_Replay level = Flight.Start(3, 2);
        level.GameOver("msg_gameover_crash");
        EngineLoop.Run(5);
        Assert.IsType<MenuViewEnd>(MenuMaster.instance.ActiveMenuView);
        Assert.Equal("msg_gameover_crash", level.EndMessage);
        // Game over records that the mission was tried at least once.
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0302_keyTriedAlmostOne"));
        Menu.View<MenuViewEnd>().Restart();
        EngineLoop.Run(5);
        // Restart builds a new instance of the same mission class instead of reusing the old
        // level.
        Assert.NotSame(level, Level.ActiveLevel);
        Assert.IsType<EL_Mission0302>(Level.ActiveLevel);
    }

    [Fact]
    public void AStepWaitsForItsRadioMessageBeforeTheNextBegins()
    {
        Level_Replay level = Flight.Start(5, 0);
        level.Steps = new System.Collections.Generic.List<LevelStep> {
            new LevelStep(TextMessageEntity.CreateLocalized("a_long_first_radio_message_to_type")),
            new LevelStep(TextMessageEntity.CreateLocalized("second")),
            new LevelStep(TextMessageEntity.CreateLocalized("third")) };
        level.SetStep(0);
        // Ten frames are too few to type the long first message, so step 0 is still current; after
        // 600 more frames the level has moved on.
        EngineLoop.Run(10);
        Assert.Same(level.Steps[0], level.CurrentStep);
        EngineLoop.Run(600);
        Assert.NotSame(level.Steps[0], level.CurrentStep);
    }

    [Fact]
    public void ASolicitPoolSaysItsRemindersInTurnAfterItsSilence()
    {
        Level_Replay level = Flight.Start(3, 2);
        // A 1000-second wait step keeps the level from advancing, so only the pool talks; 600
        // frames let earlier radio traffic finish first.
        level.Steps = new System.Collections.Generic.List<LevelStep> { new LevelStep_Wait(1000f) };
        level.SetStep(0);
        GUIMessage radio = Manager.instance.GUIMessage;
        EngineLoop.Run(600);
        // Two seconds of silence come before each reminder, and the reminders rotate: sol1, sol2,
        // then sol1 again.
        var pool = new TextMessagePool(2f, TextMessageEntity.CreateLocalized("sol1"), TextMessageEntity.CreateLocalized("sol2"));
        var said = new System.Collections.Generic.List<string>();
        float armed = Time.time;
        // The shared 3000-frame cap makes a pool that never speaks fail the assertions instead of
        // looping forever.
        for (int n = 0, frames = 0; n < 3 && frames < 3000; n++)
        {
            // ShowIfCan runs every frame until the radio starts a message.
            for (; !radio.isProcessingAMessage() && frames < 3000; frames++) { pool.ShowIfCan(); EngineLoop.Frame(); }
            if (n == 0) Assert.True(Time.time - armed >= 2f);
            // 100 frames type enough of the label to compare its start.
            EngineLoop.Run(100);
            said.Add(radio.Label.text);
            for (; radio.isProcessingAMessage() && frames < 3000; frames++) EngineLoop.Frame();
        }
        Assert.Equal(3, said.Count);
        Assert.StartsWith("sol1", said[0]);
        Assert.StartsWith("sol2", said[1]);
        Assert.StartsWith("sol1", said[2]);
    }

    [Fact]
    public void Mission0500GoesBackToTakeOffWhenFlyingWithoutHavingTakenOff()
    {
        Level_Replay level = Flight.Start(5, 0);
        // Jumping to phase 3 without having taken off is expected to send the mission back to
        // phase 2.
        level.SetStep(level.Steps.FindIndex(step => step.levelPhaseID == 3));
        EngineLoop.Run(600);
        Assert.IsType<LevelStep_TakeOff>(level.Steps[0]);
        Assert.Equal(2, level.CurrentStep.levelPhaseID);
    }
}

public class FastLandTests
{
    [Fact]
    public void LandNowFliesThePrefsAircraftAtTheBoxAirportCrashShowsItsResultAndALandingWins()
    {
        MenuMaster menu = Menu.Start();
        // Fast land loads scene "level1", so it is registered with the fast-land level type.
        UnityEngine.SceneManagement.SceneManager.Register("level1", typeof(Level_FastLand));
        Master.Aircraft = "R47";
        Menu.Win(0, 0, 1, 2);
        Menu.View<MenuViewHome>().FastLand();
        EngineLoop.Run(5);
        Level_Replay level = (Level_Replay)Level.ActiveLevel;
        Assert.IsType<Aircraft_R47>(level.ActiveAircraft);
        Menu.View<MenuViewStart>().StartLevel();
        EngineLoop.Run(2);
        Assert.Equal(eAereoState.INVOLO, level.ActiveAircraft.Stato);
        // The approach starts about 8000 units from the runway's first ILS point.
        Assert.InRange(Vector3.Distance(GameObject.Find("ILS_LIPX_0").transform.position, level.ActiveAircraft.transform.position), 7900f, 8100f);
        // Full vertical input for 800 frames is expected to crash, giving the fail title and the
        // result panel.
        Input.SetAxis("Vertical", 1f);
        EngineLoop.Run(800);
        Input.SetAxis("Vertical", 0f);
        MenuViewEnd end = Menu.View<MenuViewEnd>();
        Assert.Equal("fastland_result_fail_title", end.resultTitle.text);
        Assert.True(end.fastLandResultManager.gameObject.activeSelf);
        // The crash still saves flight time, which the winning landing must raise.
        float flown = PlayerPrefs.GetFloat("flighttime", 0f);
        Assert.True(flown > 1f, "flighttime " + flown);

        end.Restart();
        EngineLoop.Run(5);
        Menu.View<MenuViewStart>().StartLevel();
        EngineLoop.Run(2);
        Pilot.TouchDown(Level.ActiveLevel.ActiveAircraft, "LIPX", 60f, 1f);   // as mission 0302 lands
        // The 3000-frame cap stops the wait if the landing never leaves the in-game view.
        for (int f = 0; f < 3000 && MenuMaster.instance.ActiveMenuView.name == "InGame"; f++) EngineLoop.Frame();
        Assert.Equal("Win", MenuMaster.instance.ActiveMenuView.name);
        Assert.True(PlayerPrefs.GetFloat("flighttime", 0f) > flown);
        // Puts the shared aircraft choice back so later tests fly the default aircraft.
        Master.Aircraft = "R340";
    }
}
