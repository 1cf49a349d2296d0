/*
 * Builds a mission that runs from throttle-up and speed targets, through thrust reversers and a
 * distance leg, to a landing stop at the scenario airport. Awake sets the starting aircraft state
 * from the scenario before calling the base Awake, then fills seven phases and appends them to
 * Steps in order. Each frame, LateUpdate watches the reverser phase. If the first speed target no
 * longer holds there, it swaps a retry message into the throttle step and rebuilds Steps from the
 * power phase. The intro is left out, so the restart begins at the throttle step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EL_Mission0501 : Level_BaseSummaryMission
{
	LevelStep stepStop;
	/// <summary>
	/// Tested by LateUpdate while the reverser phase is running.
	/// </summary>
	LevelStep stepSupersonic;
	/// <summary>
	/// Kept so its message can be replaced before a restart.
	/// </summary>
	LevelStep throttleUpStep;

    public enum Phases
    {
        INTRO,
        POWER,
        INVERSOR,
        FLYTO,
        PREPARELAND,
        STOP,
        FINISH
    }

    /// <summary>
    /// LateUpdate compares CurrentStep.levelPhaseID with these enum values, so each phase is built
    /// with its matching value.
    /// </summary>
    LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    LevelPhase power = new LevelPhase((int)Phases.POWER);
    LevelPhase inversor = new LevelPhase((int)Phases.INVERSOR);
    LevelPhase flyto = new LevelPhase((int)Phases.FLYTO);
    LevelPhase prepareLand = new LevelPhase((int)Phases.PREPARELAND);
    LevelPhase stopping = new LevelPhase((int)Phases.STOP);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {

        aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling);
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;
        aircraftState.startPotenza = 0.18f;

        startPanel = 0;
        startView = 0;
        StartFlap = 40f;

        base.Awake();


        intro.Add(new LevelStep_Wait(2f));

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_51_intro1")));


        // The throttle must reach 0.999 for this step to pass. The "0_Throttle" control is
        // highlighted with the "up" verb.
        throttleUpStep = power.Add(new LevelStep_ELThrottleUp(TextMessageEntity.CreateLocalized("msg_mss_51_power"), 0.999f, "0_Throttle", "up", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_51_power_sol1"), TextMessageEntity.CreateLocalized("msg_mss_51_power_sol2"))));
        // LevelStep_ReachSpeed passes only while Speed is strictly above 345. It re-reads speed on
        // every call, so it can turn false again later.
        stepSupersonic = power.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_51_wow"), 345f));

        power.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_51_bang")));
        // The second speed target is 480 and uses the same strict comparison.
        power.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_51_fast"), 480f,null,null, new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_51_power_sol2"), TextMessageEntity.CreateLocalized("msg_mss_51_fast"))));

        // This step passes once speed is below 346 and reverser input has been active for more
        // than half a second.
        inversor.Add(new LevelStep_UseInversor(TextMessageEntity.CreateLocalized("msg_mss_51_inversori"),346f));

        flyto.Add(new LevelStep_FlyTo(TextMessageEntity.CreateLocalized("msg_mss_51_to"), 18057f));

		
		prepareLand.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_51_panel2"),2,false));
        prepareLand.Add(new LevelStep_FlapsUp(TextMessageEntity.CreateLocalized("msg_mss_51_nose"), "2_Flaps", "down"));

        prepareLand.Add(new LevelStep_Speed(TextMessageEntity.CreateLocalized("msg_mss_51_break"), "2_SimpleBrakeBR", "down"));
        prepareLand.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_51_gear"), "2_GearSwitch", "click0"));

        // The landing stop uses the airport identifier taken from the scenario.
        stepStop = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_51_landinfo"),
            Master.currentPlayBox.mission.scenario.airportIdent
            ));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_51_end")));

        // Steps runs the phases in the order they are appended here.
        Steps.AddRange(intro);
        Steps.AddRange(power);
        Steps.AddRange(inversor);
        Steps.AddRange(flyto);
		Steps.AddRange(prepareLand);
		Steps.AddRange(stopping);
        Steps.AddRange(finish);

    }

	private void LateUpdate()
    {
        // No phase check runs while there is no current step, while a message is showing, or while
        // a stall is in progress.
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
        {
            return;
        }

        if (isStallInProgress())
        {
            return;
        }

		// While in the reverser phase, this fires as soon as Speed is at or below 345. That makes
		// the supersonic step's isAccomplished return false.
		if(CurrentStep.levelPhaseID == (int)Phases.INVERSOR && !stepSupersonic.isAccomplished() )
		{
            //reset power
            CurrentStep.Stop();
			
            // The retry message is set before the rebuild so that the restarted throttle step
            // shows it.
            throttleUpStep.message = TextMessageEntity.CreateLocalized("msg_mss_51_power_redo");
			// Steps is rebuilt starting from the power phase, without the intro, and SetStep(0)
			// restarts at the throttle step.
			Steps = new List<LevelStep>();
			Steps.AddRange(power);
			Steps.AddRange(inversor);
			Steps.AddRange(flyto);
			Steps.AddRange(prepareLand);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
			
		}
	}

}
