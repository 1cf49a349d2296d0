/*
 * Sets up a mission that starts on panel 5 with a quarter of fuel in each tank and no damage flag
 * set, then plays intro and sf messages, a landing stop step and a success step. Fog density is
 * switched around base.Awake. LateUpdate jumps to the finish phase if the stop is achieved during
 * the intro.
 */
using UnityEngine;

public class EL_Mission0305 : Level_BaseSummaryMission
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
		// base.Awake runs while fog density is 0.001; the 0.01 set right after it is the value
		// left in place for the mission.
		RenderSettings.fogDensity = 0.001f;
		this.aircraftState = new ChallengerAircraftState(true, true);
		this.aircraftState.startTankLeft = 0.25f;
		this.aircraftState.startTankRight = 0.25f;
		this.startPanel = 5;
		base.Awake();
		RenderSettings.fogDensity = 0.01f;
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome1")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome2")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf1")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf2")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf3")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf4")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf5")));
		this.stopStep = this.stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_35_stop"), this.mission.airport.Ident, null, null, null));
		this.finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_35_finish1")));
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
		// A stop achieved during a phase-0 step drops the rest of the intro and restarts Steps at
		// the success step.
		if (this.CurrentStep.levelPhaseID == 0 && this.stopStep.isAccomplished())
		{
			this.CurrentStep.Stop();
			this.Steps = new System.Collections.Generic.List<LevelStep>();
			this.Steps.AddRange(this.finish);
			this.SetStep(0);
		}
	}
}
