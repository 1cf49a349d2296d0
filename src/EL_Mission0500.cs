/*
 * Builds a takeoff tutorial mission as an ordered list of steps, grouped into phases for intro,
 * engine start, takeoff, climb-out and finish. Each phase is created with its enum value so that
 * the phase of the running step can be tested. Awake sets the starting aircraft state, calls the
 * base Awake, fills each phase and appends the phases to Steps in order. Each frame, LateUpdate
 * compares the takeoff step's result with the current phase. When they disagree, it rebuilds Steps
 * from the takeoff phase onward and restarts at index zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EL_Mission0500 : Level_BaseSummaryMission
{
	/// <summary>
	/// Kept so LateUpdate can ask each frame whether the takeoff condition still holds while other
	/// phases run.
	/// </summary>
	LevelStep takeoffStep;

    public enum Phases
    {
        INTRO,
        ENGINEON,
        TAKEOFF,
        FLY,
        FINISH
    }

    /// <summary>
    /// LateUpdate compares CurrentStep.levelPhaseID with these enum values, so each phase must be
    /// built with its matching value.
    /// </summary>
    LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    LevelPhase engineon = new LevelPhase((int)Phases.ENGINEON);
    LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
    LevelPhase fly = new LevelPhase((int)Phases.FLY);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        // The aircraft state and the starting panel, view and flap are all assigned before
        // base.Awake runs.
        Master.Aircraft = Master.currentPlayBox.mission.aircraft;

        aircraftState = new ChallengerAircraftState();
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;

        startPanel = 0;
        startView = 1;
        StartFlap = 40f;

        base.Awake();

        //disable initial sonic-boom
        GameObject.Destroy(ActiveAircraft.transform.Find("Audios").Find("Audio_sonicboom").gameObject);

        intro.Add(new LevelStep_Wait(2f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_50_intro1")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_50_intro2")));
        intro.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_50_panel2"), 2,false));
        intro.Add(new LevelStep_FlapsUp(TextMessageEntity.CreateLocalized("msg_mss_50_nose"), "2_Flaps", "down", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_50_nose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_nose_sol2"))));


        engineon.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_50_panel1"), 1, false));
        engineon.Add(new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_50_engineon"),true, true));


        // Add returns the step it was given, which keeps a handle on the takeoff step for the
        // checks in LateUpdate.
        takeoffStep= takeoff.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_50_fly"), 1850f, 200f));

        fly.Add(new LevelStep_GearUp(TextMessageEntity.CreateLocalized("msg_mss_50_gear")));

        fly.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_50_closenose_panel2"), 2, false));
        fly.Add(new LevelStep_FlapsDown(TextMessageEntity.CreateLocalized("msg_mss_50_closenose"), 35f, false, "2_Flaps", "up", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol2"))));

        fly.Add(new LevelStep_Wait(10f));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_50_end")));


        // Steps runs the phases in the order they are appended here.
        Steps.AddRange(intro);
        Steps.AddRange(engineon);
        Steps.AddRange(takeoff);
        Steps.AddRange(fly);
        Steps.AddRange(finish);

    }

    private void LateUpdate()
    {
        // No phase check runs while there is no current step, while a message is still being
        // shown, or while a stall is in progress.
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
        {
            return;
        }

        if (isStallInProgress())
        {
            return;
        }

		
		// The aircraft is in the climb-out phase but the takeoff condition no longer holds, so the
		// mission drops back to the takeoff step.
		if(CurrentStep.levelPhaseID == (int)Phases.FLY && !takeoffStep.isAccomplished())
		{
            //reset fly & takeoff
            CurrentStep.Stop();
            // The rebuilt list leaves out the intro and engine phases, so SetStep(0) lands on the
            // takeoff step. The phases still hold the same step objects.
            Steps = new List<LevelStep>();
            Steps.AddRange(takeoff);
            Steps.AddRange(fly);
            Steps.AddRange(finish);
            SetStep(0);
		}

        // Takeoff is already accomplished while engine start is pending, so the mission skips
        // ahead to the takeoff phase the same way.
        if (CurrentStep.levelPhaseID == (int)Phases.ENGINEON && takeoffStep.isAccomplished())
        {
            //reset takeoff + fly
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(takeoff);
            Steps.AddRange(fly);
            Steps.AddRange(finish);
            SetStep(0);
        }
    }

}
