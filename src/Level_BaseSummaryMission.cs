/*
 * Sets up a level from the current play box's mission. Awake fills the starting aircraft values
 * and the airport before the base Awake runs. StartMission then sets the engines, the ILS
 * reference, navigation, the aircraft position, the wind and damage before calling the base
 * StartMission. aircraftState is read but never assigned in this class, so it has to be set before
 * Awake.
 */
using UnityEngine;

public class Level_BaseSummaryMission : Level_BaseMission
{
	private RW_Airport airport;

	protected Transform ils;
	protected ChallengerAircraftState aircraftState;

	// Required params
	protected int startPanel;
	protected bool showFlyPath;
	
	//
	// Protected methods
	protected override void InstantiateControls()
	{
		base.InstantiateControls();
		
		// This runs after the base controls exist, so startPanel picks the panel shown first.
		CurrentPanelIndex = startPanel;
	}

	protected override void Awake()
	{
		mission = Master.currentPlayBox.mission;
		
		PreMissionSummaryAwake();
		
		base.Awake();
	}

	public override void StartMission()
	{
		PostMissionSummaryAwake();
		
		base.StartMission();
	}

	//
	// Private methods

	private void PreMissionSummaryAwake()
	{
		Master.Aircraft = mission.aircraft;

		StartPotenza = aircraftState.startPotenza;
		StartSpeed = aircraftState.startSpeed;
		StartCarrello = aircraftState.startGearState;

		rightFuelStartQuantity = aircraftState.startTankRight;
		leftFuelStartQuantity = aircraftState.startTankLeft;
		
		airport = SetupForAirport(mission.airport.Name, mission.scenario.airportIdent);
	}

	private void PostMissionSummaryAwake()
	{
		// Turn the engines
		for (int q = 0; q < ActiveAircraft.goEngineManager.engines.Length; q++)
		{
			InputManager.ActiveInputManager.setEngineSwitch(q, aircraftState.StartEngineStates[q] == Engine.EngineState.Started);
			ActiveAircraft.goEngineManager[q].state = aircraftState.StartEngineStates[q];

			// The efficiency is turned into an amount of breakage: 1 gives 0, and 0.7 gives 0.3.
			ActiveAircraft.goEngineManager[q].BrokeEngine(1f - aircraftState.EngineEfficencies[q]);
		}
		
		ils = RW_ReferencePoint.CreateLinkedToILS(mission.scenario.airportIdent,
		                                          mission.scenario.reverse, "MissionReference");
		
		// Instantiate the navigation manager
		ils = InstantiateNavigationManager(airport, mission.scenario.reverse, showFlyPath);
		// Positioning and the wind below use the transform returned by
		// InstantiateNavigationManager.
		setChallengerPosition(ils, mission.scenario);
		
		// For example, a wind direction of 30 and an ILS heading of 90 give 180 + 30 + 90 = 300.
		UpdateWindSetting(Master.currentPlayBox.weather.Wind, 180 + mission.weatherCondition.WindDirection + ils.eulerAngles.y);
		
		// Damages
		Level.ActiveLevel.ActiveAircraft.damageManager = aircraftState.damageStatus;
	}
}
