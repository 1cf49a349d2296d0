using UnityEngine;

/// <summary>
/// The running level: the scene's aircraft, cameras, wind and mission state. It starts paused on
/// its start screen; StartMission sets it playing, GameOver ends it with the End screen.
/// </summary>
public class Level : MonoBehaviour {

	public static Level ActiveLevel;

	/// <summary>
	/// The aircraft flown, made by the level from the chosen model.
	/// </summary>
	public Aircraft ActiveAircraft { get; protected set; }

	/// <summary>
	/// The cockpit panel shown (0 to 5).
	/// </summary>
	public int CurrentPanelIndex = 0;

	/// <summary>
	/// The mission timer counts while this is on (a timed mission shows a MissionTimer).
	/// </summary>
	public bool timerEnabled = false;

	/// <summary>
	/// Why the mission ended, for the End screen.
	/// </summary>
	public string EndMessage = string.Empty;

	/// <summary>
	/// The pilot skipped a radio message during the level.
	/// </summary>
	public bool skipPressed = false;

	/// <summary>
	/// Wind speed in knots and the world direction it blows to, in degrees.
	/// </summary>
	public float WindForce = 0f;
	public float WindWorldDirection = 0f;

	// ---- Cameras: the chase camera (with its detail camera) and the cockpit camera.

	public GameObject MainCamera { get; protected set; }
	public Camera MainCameraComponent { get; protected set; }
	public GameObject MainDetailCamera { get; protected set; }
	public Camera CockpitCameraComponent { get; protected set; }

	/// <summary>
	/// The level's sea, made with the world (Level_Replay).
	/// </summary>
	public CyvavanWaterMove Ocean { get; protected set; }

	/// <summary>
	/// The aircraft's shadow on the ground.
	/// </summary>
	public GameObject Shadow { get; protected set; }

	/// <summary>
	/// Offset of the chase camera behind the aircraft.
	/// </summary>
	public Vector3 chaseCameraPosition = new Vector3(0f, 6f, -35f);

	protected bool missionStarted = false;
	protected bool missionEnded = false;
	float missionStartTime = 0f;

	/// <summary>
	/// Seconds since the mission started.
	/// </summary>
	public float LevelTime {
		get { return missionStarted ? Time.time - missionStartTime : 0f; }
	}

	/// <summary>
	/// The camera view: Master's, kept across levels (0 chase, 1 and 2 cockpit).
	/// </summary>
	public int CameraView {
		get { return Master.CameraView; }
	}

	protected virtual void Awake() {
		ActiveLevel = this;

		// The level waits on its start screen, paused, until StartMission.
		Master.GameState = eGameState.INTRO;
		Master.Replay = false;
		Master.Paused = true;
		Time.timeScale = 0f;

		MainCamera = new GameObject("Main Camera");
		MainCamera.tag = "MainCamera";
		MainCameraComponent = MainCamera.AddComponent<Camera>();
		MainDetailCamera = new GameObject("Detail Camera");
		MainDetailCamera.transform.SetParent(MainCamera.transform, false);
		MainDetailCamera.AddComponent<Camera>();

		Shadow = new GameObject("Shadow");
	}

	protected virtual void OnDestroy() {
		if (ActiveLevel == this) ActiveLevel = null;
	}

	/// <summary>
	/// Puts the cameras on the aircraft: the chase camera behind it, the cockpit camera in it.
	/// </summary>
	protected void AttachCameras(Aircraft aircraft) {
		ActiveAircraft = aircraft;

		// The chase camera keeps its start position as its offset from the aircraft.
		MainCamera.transform.position = chaseCameraPosition;
		MainCamera.AddComponent<AircraftCamera>();

		GameObject cockpitCamera = new GameObject("Cockpit Camera");
		cockpitCamera.transform.SetParent(aircraft.transform, false);
		CockpitCameraComponent = cockpitCamera.AddComponent<Camera>();

		Shadow.transform.SetParent(aircraft.transform, false);

		SetView(CameraView);
	}

	/// <summary>
	/// Shows the view: the chase camera for 0 (and above 2), the cockpit camera for 1 and 2.
	/// </summary>
	public void SetView(int view) {
		bool cockpit = view == 1 || view == 2;
		if (MainCamera != null) MainCamera.SetActive(!cockpit);
		if (CockpitCameraComponent != null) CockpitCameraComponent.gameObject.SetActive(cockpit);
	}

	/// <summary>
	/// Turns the cockpit on (for a cockpit view) or off.
	/// </summary>
	public void ActiveCockpit(bool active) {
		if (CockpitCameraComponent != null) CockpitCameraComponent.enabled = active;
	}

	/// <summary>
	/// The camera that renders the current view.
	/// </summary>
	public Camera getActiveCamera() {
		if ((CameraView == 1 || CameraView == 2) && CockpitCameraComponent != null) return CockpitCameraComponent;
		return MainCameraComponent;
	}

	/// <summary>
	/// Sets the wind (knots, and the world direction it blows to) for the level and the aircraft.
	/// </summary>
	public void UpdateWindSetting(float wind, float direction) {
		WindForce = wind;
		WindWorldDirection = Mathf.Repeat(direction, 360f);
		if (ActiveAircraft != null)
			ActiveAircraft.wind = Quaternion.Euler(0f, WindWorldDirection, 0f) * Vector3.forward * M.kts_ms(WindForce);
	}

	/// <summary>
	/// The mission starts: the aircraft flies and the clock runs.
	/// </summary>
	public virtual void StartMission() {
		missionStarted = true;
		missionStartTime = Time.time;
		timerEnabled = true;
		Master.GameState = eGameState.PLAYING;
		InputManager.ActiveInputManager.ScreenSleepSystem();
		if (MenuMaster.instance != null) MenuMaster.instance.LoadView("InGame");
	}

	/// <summary>
	/// The pilot skipped the radio message; it is noted for the end of the level.
	/// </summary>
	public void ifCanSkipCurrentMessage() {
		skipPressed = true;
	}

	/// <summary>
	/// The mission is lost for the reason given: play stops and the End screen shows it.
	/// </summary>
	public void GameOver(string reason) {
		if (missionEnded) return;
		EndLevel();
		EndMessage = reason;
		ShowGameOverSummary();
	}

	/// <summary>
	/// The time of a timed mission is over.
	/// </summary>
	public void MissionTimeOut() {
		GameOver(Localization.Get("msg_gameover_timeout"));
	}

	/// <summary>
	/// The mission is won: play stops and the summary shows.
	/// </summary>
	public virtual void ShowWinSummary() {
		EndLevel();
		if (MenuMaster.instance != null) MenuMaster.instance.LoadView("Win");
	}

	/// <summary>
	/// Play stops, and Home's flight time ("flighttime", seconds) gains the time flown.
	/// </summary>
	void EndLevel() {
		missionEnded = true;
		timerEnabled = false;
		Master.GameState = eGameState.MENU;
		PlayerPrefs.SetFloat("flighttime", PlayerPrefs.GetFloat("flighttime", 0f) + LevelTime);
	}

	public virtual void ShowGameOverSummary() {
		if (MenuMaster.instance != null) MenuMaster.instance.LoadView("End");
	}
}
