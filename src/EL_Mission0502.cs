/*
 * Builds an autopilot tutorial mission: takeoff and climb-out, then setting altitude, heading,
 * vertical speed and speed on the autopilot panel. Awake only sets the starting aircraft state and
 * panel before the base Awake. The steps are built in StartMission instead. They are appended to
 * Steps before base.StartMission is called, and the mission navigation target is set afterwards.
 * LateUpdate keeps only the early-return guards and never rebuilds Steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EL_Mission0502 : Level_BaseSummaryMission
{
	LevelStep takeoffStep;

    public enum Phases
    {
        INTRO,
        TAKEOFF,
        AUTOPILOT,
        FINISH
    }

    LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
	LevelPhase autopilot = new LevelPhase((int)Phases.AUTOPILOT);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, true);
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;

        // The mission opens on panel 2 with view 0.
        startPanel = 2;
       startView = 0;

        base.Awake();

    }

    public override void StartMission()
    {
        // Steps is filled before base.StartMission is called.
        intro.Add(new LevelStep_Wait(2f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_intro1")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_intro2")));


        takeoffStep = takeoff.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_52_takeoff"), 1000f, 200f));
        takeoff.Add(new LevelStep_GearUp(TextMessageEntity.CreateLocalized("msg_mss_52_gear")));
        // These steps reuse the mission-50 message keys for the panel change and the nose hints.
        takeoff.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_50_closenose_panel2"), 2, false));
        takeoff.Add(new LevelStep_FlapsDown(TextMessageEntity.CreateLocalized("msg_mss_52_nose"), 35f, false, "2_Flaps", "up", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol2"))));
        takeoff.Add(new LevelStep_Wait(10f));

        autopilot.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_52_panel3"), 3, false));
		// Because needRaise is false, this step passes after the dialled ALT target equals 1524
		// (within 0.01) for more than a second. It also passes after the aircraft altitude has
		// been within 3 of 1524 for more than two seconds.
		autopilot.Add(new LevelStep_Autopilot_ALT(TextMessageEntity.CreateLocalized("msg_mss_52_alt1"), 1524f, false, "3_ALT", "rotation"));
		autopilot.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_alt1_ok")));
        autopilot.Add(new LevelStep_Wait(2f));
		// Besides HDG being on, this step needs StateManager.missionTargetSelected.
		autopilot.Add(new LevelStep_Autopilot_HDG(TextMessageEntity.CreateLocalized("msg_mss_52_hdg"), "3_HDG", "rotation"));
        autopilot.Add(new LevelStep_Wait(2f));
        // Because needRaise is false, this checks the dialled VS target. It passes once the target
        // is within 0.01 of 15.24 for more than a second.
        autopilot.Add(new LevelStep_Autopilot_VS(TextMessageEntity.CreateLocalized("msg_mss_52_vs"), 2286f, 15.24f, false, true, "3_VS", "rotation"));
		// Because needRaise and forTakeoff are both true, this passes on the first frame the
		// altitude is above 2286 while VS is still on.
		autopilot.Add(new LevelStep_Autopilot_VS(TextMessageEntity.CreateLocalized("msg_mss_52_vsquota"), 2286f, 15.24f, true, true));
		// Next the VS mode must be switched off, and then ALT switched on.
		autopilot.Add(new LevelStep_Autopilot(TextMessageEntity.CreateLocalized("msg_mss_52_vsoff"), LevelStep_Autopilot.AutoPilot.VS, false, "3_VS", "click0"));
        autopilot.Add(new LevelStep_Wait(5f));
        autopilot.Add(new LevelStep_Autopilot(TextMessageEntity.CreateLocalized("msg_mss_52_alt2"), LevelStep_Autopilot.AutoPilot.ALT, true, "3_ALT", "click0"));
        autopilot.Add(new LevelStep_Wait(5f));
        // Because needRaise is false, a dialled speed target within 0.01 of 462.9996, held for
        // more than a second, completes this step.
        autopilot.Add(new LevelStep_Autopilot_SPD(TextMessageEntity.CreateLocalized("msg_mss_52_spd"), 462.9996f, false, "3_SPD", "rotation"));
        autopilot.Add(new LevelStep_Wait(10f));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_52_end")));


        Steps.AddRange(intro);
        Steps.AddRange(takeoff);
        Steps.AddRange(autopilot);
        Steps.AddRange(finish);

        base.StartMission();

		// The navigation target is set after base.StartMission returns.
		StateManager.ActiveStateManager.SetMissionTarget(new RW_NavigationTarget("LFMN",0));

    }

    private void LateUpdate()
    {
        // No checks follow these guards, so this mission never resets its steps.
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
        {
            return;
        }

        if (isStallInProgress())
        {
            return;
        }

    }

}
