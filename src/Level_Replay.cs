using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The flown level under the missions: it builds what the scene holds (the airport with its
/// runway, the aircraft of the chosen model, the HUD, the controls, the in-level menu), places the
/// aircraft, and runs the mission's steps one after the other. The replay records the flight here.
/// </summary>
public class Level_Replay : Level, IUpdateProgress
{
	// ---- Start state, set by the mission before Awake.

	public float StartPotenza = 0f;
	/// <summary>
	/// m/s; an aircraft that starts with speed starts in flight.
	/// </summary>
	public float StartSpeed = 0f;
	public float StartFlap = 0f;
	public eGearState StartCarrello = eGearState.DOWN;
	/// <summary>
	/// Share of each tank, 0..1.
	/// </summary>
	public float leftFuelStartQuantity = 1f;
	public float rightFuelStartQuantity = 1f;
	public int startView = 0;

	/// <summary>
	/// Half width of the runway, m.
	/// </summary>
	public float runwayHalfWidth = 30f;

	/// <summary>
	/// The mission's steps, in order; a mission may replace the list and restart it with SetStep.
	/// </summary>
	public List<LevelStep> Steps = new List<LevelStep>();

	private LevelStep currentStep;
	private int currentStepIndex = -1;
	private LevelStep stallStep;

	protected RW_Airport currentAirport;
	protected GameObject airportObject;

	public LevelStep CurrentStep {
		get { return currentStep; }
	}

	protected override void Awake()
	{
		base.Awake();

		// The flight's weather: fog is the scene's.
		if (Master.currentPlayBox != null && Master.currentPlayBox.weather != null)
		{
			RenderSettings.fog = Master.currentPlayBox.weather.WeatherType == RW_WeatherType.Fog;
		}

		Aircraft aircraft = CreateAircraft();
		AttachCameras(aircraft);

		InstantiateControls();

		InputManager.ActiveInputManager.Potenza = StartPotenza;
		aircraft.SetFlaps(StartFlap);

		if (Master.CameraView != startView)
		{
			Master.CameraView = startView;
		}
		SetView(startView);
	}

	/// <summary>
	/// The aircraft of Master.Aircraft (prefab "Aircrafts/" + code): its model class Aircraft_ +
	/// code, or the plain Aircraft for a code without one. It waits on the airport's runway, set
	/// up with the start state.
	/// </summary>
	private Aircraft CreateAircraft()
	{
		string code = Master.Aircraft;
		System.Type model = System.Type.GetType("Aircraft_" + code);
		if (model == null || !typeof(Aircraft).IsAssignableFrom(model))
		{
			model = typeof(Aircraft);
		}

		// The aircraft's prefab, set up before it wakes as a scene's aircraft would be.
		GameObject go = (GameObject)Instantiate(Resources.Load("Aircrafts/" + code));
		go.name = code;
		go.SetActive(false);
		// The prefab's nose trigger, which slalom gates and stop zones react to.
		GameObject nose = new GameObject("NoseTrigger");
		nose.transform.SetParent(go.transform, false);
		nose.transform.localPosition = Vector3.forward * 10f;
		nose.AddComponent<BoxCollider>().isTrigger = true;
		Aircraft aircraft = (Aircraft)go.AddComponent(model);

		aircraft.Stato = StartSpeed > 0f ? eAereoState.INVOLO : eAereoState.ATERRA;
		aircraft.Velocita = StartSpeed;
		aircraft.LandingGearState = StartCarrello;

		Transform reference = airportILS(false);
		if (reference != null)
		{
			go.transform.position = reference.position;
			go.transform.rotation = reference.rotation;
		}

		go.SetActive(true);

		go.transform.position += Vector3.up * groundClearance(aircraft);
		aircraft.SetPosition(go.transform.position);

		aircraft.fuelManager.leftQuantity = leftFuelStartQuantity;
		aircraft.fuelManager.rightQuantity = rightFuelStartQuantity;

		return aircraft;
	}

	/// <summary>
	/// Height of the aircraft's origin above the ground when it stands on its wheels.
	/// </summary>
	private static float groundClearance(Aircraft aircraft)
	{
		float clearance = 0f;
		foreach (WheelCollider wheel in new WheelCollider[] { aircraft.wheelFront, aircraft.wheelLeft, aircraft.wheelRight, aircraft.wheelBack })
		{
			if (wheel != null)
			{
				clearance = Mathf.Max(clearance, -wheel.transform.localPosition.y + wheel.radius);
			}
		}
		return clearance;
	}

	/// <summary>
	/// What the cockpit scene holds: the player's controls, the flight state, the HUD with its
	/// radio and alarms, the in-level menu (Start screen first) and the no-internet popup.
	/// </summary>
	protected virtual void InstantiateControls()
	{
		// The aircraft may have asked for the controls already (made on first use).
		InputManager input = InputManager.ActiveInputManager;
		new GameObject("StateManager").AddComponent<StateManager>();

		GameObject hud = new GameObject("HUD");
		hud.AddComponent<Manager>();
		GameObject alarms = new GameObject("AlarmManager");
		alarms.transform.SetParent(hud.transform, false);
		alarms.AddComponent<GUI_Alarm_Manager>();

		GameObject menu = new GameObject("MenuInGame");
		menu.SetActive(false);
		MenuMaster menuMaster = menu.AddComponent<MenuMaster>();
		menuMaster.StartView = "Start";
		// The result view is in the scene from the start, hidden: the Win view's buttons call its Home/Restart.
		GameObject end = new GameObject("End");
		end.SetActive(false);
		end.transform.SetParent(menu.transform, false);
		end.AddComponent<MenuViewEnd>();
		menu.SetActive(true);

		new GameObject("PopupNoInternet").AddComponent<PopupNoInternet>();
	}

	// ---- Airport and start position

	/// <summary>
	/// Builds the airport of the mission at the world origin: its runway along the airport's
	/// orientation, the place tag of its landings and an ILS at each threshold. The flat ground
	/// of the level is its runway.
	/// </summary>
	protected RW_Airport SetupForAirport(string name, string ident)
	{
		currentAirport = RW_Main.getAirport(ident);
		float orientation = currentAirport != null ? currentAirport.Orientation : 0f;
		float length = currentAirport != null && currentAirport.Lenght > 0f ? currentAirport.Lenght : 3000f;

		airportObject = new GameObject(ident);
		airportObject.transform.rotation = Quaternion.Euler(0f, orientation, 0f);
		airportObject.AddComponent<TargetTag>().Name = ident;

		// The zone over the runway, so a landing there is on this airport.
		GameObject overRunway = new GameObject("over_runway");
		overRunway.transform.SetParent(airportObject.transform, false);
		BoxCollider zone = overRunway.AddComponent<BoxCollider>();
		zone.isTrigger = true;
		zone.size = new Vector3(runwayHalfWidth * 2f, 50f, length);

		for (int order = 0; order < 2; order++)
		{
			GameObject threshold = new GameObject("ILS_" + ident + "_" + order);
			threshold.transform.SetParent(airportObject.transform, false);
			threshold.transform.localPosition = Vector3.forward * (order == 0 ? -length / 2f : length / 2f);
			threshold.transform.localRotation = Quaternion.Euler(0f, order == 0 ? 0f : 180f, 0f);
			RW_ILS ils = threshold.AddComponent<RW_ILS>();
			ils.runwayIdent = ident;
			ils.runwayOrder = order;
			ils.ILS_ID = ident + "_" + order;
		}

		Debug.Log("Level: airport " + ident + " " + name);
		InstantiateWorld(ident);
		return currentAirport;
	}

	// ---- World

	/// <summary>
	/// The world around the airport: its HD zone (loaded part by part while the start screen
	/// shows), weather, sky and water, the sea following the aircraft, the wind zone and the
	/// runway's flashing lights.
	/// </summary>
	private void InstantiateWorld(string ident)
	{
		GameObject world = new GameObject("World");
		RW_WorldManager worldManager = world.AddComponent<RW_WorldManager>();
		worldManager.CurrentZoneHD = new RW_ZoneHD(ident, currentAirport != null ? currentAirport.Latitude : 0f, currentAirport != null ? currentAirport.Longitude : 0f);
		world.AddComponent<RW_WeatherSet>();
		world.AddComponent<RW_SkyDome>();
		world.AddComponent<RW_WaterMove>();

		GameObject sea = new GameObject("Ocean");
		sea.transform.SetParent(world.transform, false);
		// The wave tiling of the sea's water shader.
		sea.AddComponent<MeshRenderer>().sharedMaterial.SetFloat("_WaveScale", 0.063f);
		Ocean = sea.AddComponent<CyvavanWaterMove>();
		sea.AddComponent<OceanMove>();

		GameObject wind = new GameObject("Wind");
		wind.transform.SetParent(world.transform, false);
		wind.AddComponent<WindZone>();
		wind.AddComponent<AircraftWind>();

		GameObject lights = new GameObject("Lights");
		lights.transform.SetParent(airportObject.transform, false);
		new GameObject("LightsGroup").transform.SetParent(lights.transform, false);
		lights.AddComponent<TimeLights>();

		worldManager.TerrainManagerHD.LoadWorld(this);
	}

	public void UpdateProgress(float progress)
	{
		Debug.LogFormat("Level: world {0:0}%", progress * 100f);
	}

	public void Completed()
	{
		Debug.Log("Level: world loaded");
	}

	/// <summary>
	/// The threshold of the airport's runway, in the landing direction.
	/// </summary>
	private Transform airportILS(bool reverse)
	{
		if (airportObject == null)
		{
			return null;
		}
		return airportObject.transform.Find("ILS_" + airportObject.name + "_" + (reverse ? 1 : 0));
	}

	/// <summary>
	/// The navigation of the mission to the airport's runway (reverse for the opposite
	/// direction); gives the runway's threshold.
	/// </summary>
	protected Transform InstantiateNavigationManager(RW_Airport airport, bool reverse, bool showFlyPath)
	{
		RW_NavigationManager navigation = new GameObject("NavigationManager").AddComponent<RW_NavigationManager>();
		navigation.airport = airport;
		navigation.ils = airportILS(reverse);
		navigation.showFlyPath = showFlyPath;
		return navigation.ils;
	}

	/// <summary>
	/// Puts the aircraft at the start of the scenario, seen from the runway threshold: range
	/// metres out at angle degrees from the approach axis, headed back to the threshold turned by
	/// angle_DeltaToFollow. In flight it is on the 3 degree glide path plus range_heightDiff,
	/// otherwise on the ground.
	/// </summary>
	protected void setChallengerPosition(Transform ils, ChallengerScenario scenario)
	{
		ChallengerRelativePosition start = scenario.startFling;

		Vector3 approach = -ils.forward;
		approach.y = 0f;
		Vector3 outward = Quaternion.AngleAxis(start.angle, Vector3.up) * approach.normalized;

		Vector3 position = ils.position + outward * start.range;
		float heading = Mathf.Atan2(-outward.x, -outward.z) * Mathf.Rad2Deg + start.angle_DeltaToFollow;

		if (StartSpeed > 0f)
		{
			position.y = start.range * Mathf.Tan(RW_NavigationManager.GlideSlope * Mathf.Deg2Rad) + start.range_heightDiff;
		}
		else
		{
			position.y = groundClearance(ActiveAircraft);
		}

		ActiveAircraft.transform.rotation = Quaternion.Euler(0f, heading, 0f);
		ActiveAircraft.SetPosition(position);
		ActiveAircraft.ResetStartEulerAngles();

		Rigidbody body = ActiveAircraft.GetComponent<Rigidbody>();
		body.velocity = ActiveAircraft.transform.forward * StartSpeed;
		body.angularVelocity = Vector3.zero;
	}

	// ---- Mission and steps

	public override void StartMission()
	{
		base.StartMission();
		InitMission();
		if (Steps.Count > 0)
		{
			SetStep(0);
		}
	}

	public virtual void InitMission()
	{
	}

	/// <summary>
	/// Starts the step at this index of Steps.
	/// </summary>
	public void SetStep(int index)
	{
		currentStepIndex = index;
		currentStep = Steps[index];
		currentStep.Init();
	}

	/// <summary>
	/// A stall interrupts the mission: its own step says how to recover and the mission goes on
	/// when the stall alarm is over.
	/// </summary>
	public bool isStallInProgress()
	{
		return stallStep != null;
	}

	protected virtual void Update()
	{
		if (!missionStarted || missionEnded || currentStep == null || Master.Paused)
		{
			return;
		}

		GUIMessage radio = Manager.instance.GUIMessage;

		if (stallStep == null && ActiveAircraft.Stato == eAereoState.INVOLO && GUI_Alarm_Manager.instance.isInAlarm(GUI_Alarm_Manager.ALR_STALL))
		{
			stallStep = LevelStep_Stall.getWithDefaultMessages();
			stallStep.Init();
		}

		if (radio.isProcessingAMessage())
		{
			return;
		}

		LevelStep step = stallStep != null ? stallStep : currentStep;

		if (step.isAccomplished())
		{
			step.Stop();
			if (step == stallStep)
			{
				stallStep = null;
			}
			else if (currentStepIndex + 1 < Steps.Count)
			{
				SetStep(currentStepIndex + 1);
			}
			else
			{
				ShowWinSummary();
			}
		}
		else
		{
			if (step.solicitMessagesPool != null)
			{
				step.solicitMessagesPool.ShowIfCan();
			}
			step.chechForOtherSolicitMessage();
		}
	}

	public override void ShowGameOverSummary()
	{
		if (currentStep != null)
		{
			currentStep.Stop();
		}
		base.ShowGameOverSummary();
	}

	// ---- Replay (recorded and played by the replay)

	private ReplayObject[] replayObjects;
	private readonly List<ObjectFrame[]> replayFrames = new List<ObjectFrame[]>();
	private int replayFrame;
	public bool ReplayPaused;

	/// <summary>
	/// Records from the mission's start, the end of the flight (a crash and its wreck) included,
	/// until the replay plays it back.
	/// </summary>
	protected virtual void FixedUpdate()
	{
		if (missionStarted && !Master.Replay)
		{
			RecordReplayFrame();
		}
		else if (Master.Replay && !ReplayPaused)
		{
			SetReplayFrame();
		}
	}

	/// <summary>
	/// One tick of the flight to record: a frame from every ReplayObject in the scene.
	/// </summary>
	protected virtual void RecordReplayFrame()
	{
		if (replayObjects == null)
		{
			replayObjects = FindObjectsOfType<ReplayObject>();
		}
		ObjectFrame[] frames = new ObjectFrame[replayObjects.Length];
		for (int i = 0; i < frames.Length; i++)
		{
			frames[i] = replayObjects[i].RecordReplayFrame();
		}
		replayFrames.Add(frames);
	}

	/// <summary>
	/// The replay starts from the first recorded frame.
	/// </summary>
	public void InitReplay()
	{
		Master.Replay = true;
		replayFrame = 0;
		for (int i = 0; i < replayObjects.Length; i++)
		{
			replayObjects[i].InitReplay(replayFrames[0][i]);
		}
	}

	/// <summary>
	/// The next recorded frame; after the last one the replay starts again.
	/// </summary>
	private void SetReplayFrame()
	{
		if (replayFrame >= replayFrames.Count)
		{
			InitReplay();
		}
		for (int i = 0; i < replayObjects.Length; i++)
		{
			replayObjects[i].SetReplayFrame(replayFrames[replayFrame][i]);
		}
		replayFrame++;
	}
}
