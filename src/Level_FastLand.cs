using UnityEngine;

/// <summary>
/// The Land Now flight (scene "level1"): a play box without a mission. The aircraft of
/// Master.Aircraft starts in flight on the approach to the runway of the box's airport
/// (Master.CurrentAirport), as the missions start, in the box's weather. It is won when the
/// aircraft has landed and stopped at that airport, lost on a crash.
/// </summary>
public class Level_FastLand : Level_Replay
{
	private RW_Airport airport;
	private ChallengerScenario scenario;

	protected override void Awake()
	{
		// 8 km out on the runway's axis, on the glide path, as the missions' approaches start.
		scenario = new ChallengerScenario(Master.CurrentAirport, false, new ChallengerRelativePosition(true, 0f, 8000f, 0f, 0f));
		ChallengerAircraftState aircraftState = new ChallengerAircraftState(scenario.startFling);
		StartPotenza = aircraftState.startPotenza;
		StartSpeed = aircraftState.startSpeed;
		StartCarrello = aircraftState.startGearState;
		airport = SetupForAirport(Master.currentPlayBox.Title, scenario.airportIdent);
		base.Awake();
		Steps.Add(new LevelStep_ELLandingStopTutorial(null, scenario.airportIdent));
	}

	public override void StartMission()
	{
		for (int q = 0; q < ActiveAircraft.goEngineManager.engines.Length; q++)
		{
			InputManager.ActiveInputManager.setEngineSwitch(q, true);
			ActiveAircraft.goEngineManager[q].state = Engine.EngineState.Started;
		}
		Transform ils = InstantiateNavigationManager(airport, scenario.reverse, true);
		setChallengerPosition(ils, scenario);
		// As a mission's: the wind blows from its direction, relative to the runway heading.
		UpdateWindSetting(Master.currentPlayBox.weather.Wind, 180 + Master.currentPlayBox.weather.WindDirection + ils.eulerAngles.y);
		base.StartMission();
	}
}
