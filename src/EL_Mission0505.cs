/*
 * Builds a five-phase summary mission: reach 1000 knots, do a fast brake-and-climb, then have both
 * engines fired below 500 ft and land and stop at the scenario airport. Awake sets the ground
 * start state and fills Steps phase by phase. LateUpdate watches the brake phase. If speed falls
 * below 290 knots before that phase completes, it replaces Steps with a failure message followed
 * by the speed, brake, land and finish phases again.
 */
using UnityEngine;
using System.Collections.Generic;


public class EL_Mission0505 : Level_BaseSummaryMission
{

    private LevelStep speedStep;

    /// <summary>
    /// Enum values serve as phase IDs, so LateUpdate can tell from CurrentStep.levelPhaseID whether
    /// the brake phase is running.
    /// </summary>
    public enum Phases { INTRO, SPEED, BRAKE, LAND, FINISH }

    /// <summary>
    /// The phases are kept as fields so LateUpdate can append the same step objects again when it
    /// rebuilds Steps; intro is the only phase it does not reuse.
    /// </summary>
    LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    LevelPhase speed = new LevelPhase((int)Phases.SPEED);
    LevelPhase brake = new LevelPhase((int)Phases.BRAKE);
    LevelPhase land = new LevelPhase((int)Phases.LAND);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, isOnGround: true);
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;

        startPanel = 0;
        startView = 0;
        StartFlap = 40f;

        aircraftState.startPotenza = 0.45f;

        // The start values are assigned before base.Awake is called.
        base.Awake();

        intro.Add(new LevelStep_Wait(2));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_intro1")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_intro2")));

        speed.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_55_1000"), M.kts_ms(1000)));
        speed.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_1000_ok")));

        brake.Add(new LevelStep_FastBreak(TextMessageEntity.CreateLocalized("msg_mss_55_up")));

        land.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_up_ok")));
        land.Add(new LevelStep_DamageEngineAtAlt(TextMessageEntity.CreateLocalized("msg_mss_55_map"), M.Ft_m(500)));
        land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_55_eng"), Master.currentPlayBox.mission.scenario.airportIdent));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_55_finish")));

        // Steps run in the order the phases are appended here.
        Steps.AddRange(intro);
        Steps.AddRange(speed);
        Steps.AddRange(brake);

        Steps.AddRange(land);
        Steps.AddRange(finish);
    }

    private void LateUpdate()
    {
        // Nothing is checked while a GUI message is still being shown or there is no current step.
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (isStallInProgress())
            return;


        // The 290-knot cutoff sits below the 300 knots LevelStep_FastBreak needs. For example, 295
        // knots during the brake phase does nothing, while 289 knots triggers the restart.
        if (CurrentStep != null && CurrentStep.levelPhaseID == (int)Phases.BRAKE && StateManager.ActiveStateManager.Speed < M.kts_ms(290f))
        {
            CurrentStep.Stop();

            // A fresh list replaces Steps, so SetStep(0) starts at the failure message and the
            // intro is skipped on a retry.
            Steps = new List<LevelStep>();
            Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_up_ko")));

            Steps.AddRange(speed);
            Steps.AddRange(brake);

            Steps.AddRange(land);
            Steps.AddRange(finish);

            SetStep(0);
        }

    }
}
