/// <summary>
/// Sets up a mission with damaged turn control and a quarter of fuel in each tank, then plays
/// localized intro messages, a landing stop step and a two-message finish that begins with a
/// success step. Awake fills the three phases and appends them to Steps in order. LateUpdate skips
/// to the finish when the stop is achieved during the intro.
/// </summary>
public class EL_Mission0304 : Level_BaseSummaryMission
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
		this.aircraftState.damageStatus.turn.isCurrentyDamaged = true;
		this.aircraftState.startTankLeft = 0.25f;
		this.aircraftState.startTankRight = 0.25f;
		this.startPanel = 0;
		base.Awake();
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome1")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome2")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome3")));
		this.mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_left")));
		this.stopStep = this.stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_34_stop"), this.mission.airport.Ident, null, null, null));
		this.finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_34_finish1")));
		this.finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_finish2")));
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
		// This is reached only when no GUI message is being processed and no stall is in progress.
		// If the stop step then reports success while a mainevent step (phase ID 0) is current,
		// the current step is stopped.
		if (this.CurrentStep.levelPhaseID == 0 && this.stopStep.isAccomplished())
		{
			this.CurrentStep.Stop();
			// Steps is replaced rather than trimmed, so SetStep(0) lands on the success step, the
			// first step of the finish phase.
			this.Steps = new System.Collections.Generic.List<LevelStep>();
			this.Steps.AddRange(this.finish);
			this.SetStep(0);
		}
	}
}
