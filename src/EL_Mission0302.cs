/*
 * Sets up a mission flown with a damaged airbrake, a quarter of fuel in each tank and a set start
 * speed and potenza, then runs a scripted chain of localized messages that ends in a success step.
 * Awake fills three phases (intro, landing stop, finish) and queues them in that order. LateUpdate
 * jumps straight to the finish if the stop is achieved while the intro is still running.
 */
using UnityEngine;

public class EL_Mission0302 : Level_BaseSummaryMission
{
	public enum Phases
	{
		MAINEVENT,
		STOPPING,
		FINISH
	}

	private LevelStep stopStep;

	private LevelPhase mainevent = new LevelPhase(0);

	private LevelPhase stopping = new LevelPhase(1);

	private LevelPhase finish = new LevelPhase(2);

	protected override void Awake()
	{
		this.aircraftState = new ChallengerAircraftState(true, true);
		this.aircraftState.damageStatus.airBrake.isCurrentyDamaged = true;
		this.aircraftState.startTankLeft = 0.25f;
		this.aircraftState.startTankRight = 0.25f;
		this.aircraftState.startPotenza = 0.85f;
		this.aircraftState.startSpeed = 200f;
		this.startPanel = 0;
		base.Awake();
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_welcome")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_welcome1")));
		// Holds the sequence until the airbrake alarm is raised.
		this.mainevent.Add(new LevelStep_WaitAirbrakeFail(TextMessageEntity.CreateLocalized("msg_mss_32_airbrake")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_airbrake2")));
		this.stopStep = this.stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_32_stop"), this.mission.airport.Ident, null, null, null));
		this.finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_32_finish1")));
		this.Steps.AddRange(this.mainevent);
		this.Steps.AddRange(this.stopping);
		this.Steps.AddRange(this.finish);
	}

	private void LateUpdate()
	{
		if (this.CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
		{
			return;
		}
		if (this.isStallInProgress())
		{
			return;
		}
		// If the aircraft has already stopped while a phase-0 step is still current, the rest of
		// the intro and the stop step are skipped.
		if (this.CurrentStep.levelPhaseID == 0 && this.stopStep.isAccomplished())
		{
			this.CurrentStep.Stop();
			this.Steps = new System.Collections.Generic.List<LevelStep>();
			this.Steps.AddRange(this.finish);
			this.SetStep(0);
		}
	}
}
