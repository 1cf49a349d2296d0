using UnityEngine;

/// <summary>
/// The player's controls. One is active at a time; it is made on first use when the scene has none.
/// It holds what the pilot asks for (throttle, engine switches and levers, reversers, airbrake,
/// APU, defuel, options, tilt) for the aircraft to read, and acts on the aircraft for flaps, gear
/// and autopilot. It is fed by the keyboard (InputKeys) and by the cockpit controls (by name).
/// </summary>
public class InputManager : MonoBehaviour {

	static InputManager active;

	public static InputManager ActiveInputManager {
		get {
			if (active == null) active = new GameObject("InputManager").AddComponent<InputManager>();
			return active;
		}
	}

	public const int EngineCount = 4;

	/// <summary>
	/// Flap lever stops, degrees; the flaps key and a press on the lever go to the next one.
	/// </summary>
	static readonly float[] flapStops = { 0f, 10f, 20f, 30f, 40f };

	/// <summary>
	/// Throttle change per press of a throttle key, and per second while it is held.
	/// </summary>
	public float throttleStep = 0.1f;
	public float throttleRate = 0.5f;

	public Vector3 calibration = Vector3.zero;

	public float Inversori = 0f;
	public float Airbrake = 0f;
	public float RudderValue = 0f;
	public bool isApuOn = false;
	public bool isDefuelingLeft = false;
	public bool isDefuelingRight = false;
	public bool isAircraftOptionAOn = false;
	public bool isAircraftOptionBOn = false;

	/// <summary>
	/// Tilt of the device from its calibrated position, degrees: x pitch, z roll.
	/// </summary>
	public Vector3 PitchYaw = Vector3.zero;
	public float Pitch = 0f;
	public float YawNoSens = 0f;

	float potenza = 0f;
	bool[] engineSwitches = new bool[EngineCount];
	float[] enginePowers = new float[EngineCount];
	float timeScaleBeforePause = 1f;

	/// <summary>
	/// The throttle, 0..1; setting it sets every engine lever.
	/// </summary>
	public float Potenza {
		get { return potenza; }
		set {
			potenza = Mathf.Clamp01(value);
			for (int i = 0; i < EngineCount; i++) enginePowers[i] = potenza;
		}
	}

	protected virtual void Awake() {
		active = this;
	}

	protected virtual void OnDestroy() {
		if (active == this) active = null;
	}

	/// <summary>
	/// The screen stays on while flying and follows the system setting elsewhere.
	/// </summary>
	public void ScreenSleepSystem() {
		Screen.sleepTimeout = Master.GameState == eGameState.PLAYING ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
	}

	/// <summary>
	/// The device's current tilt becomes the neutral position of the stick.
	/// </summary>
	public void SetCalibration() {
		calibration = Input.acceleration;
	}

	/// <summary>
	/// Leaves the pause (the level's start screen is one): time runs again.
	/// </summary>
	public void SetResumed() {
		Master.Paused = false;
		Time.timeScale = 1f;
		ScreenSleepSystem();
	}

	// ---- Engines

	public bool getEngineSwitch(int engine) {
		return engine >= 0 && engine < EngineCount && engineSwitches[engine];
	}

	public void setEngineSwitch(int engine, bool on) {
		if (engine >= 0 && engine < EngineCount) engineSwitches[engine] = on;
	}

	/// <summary>
	/// The power the pilot asks of one engine, 0..1.
	/// </summary>
	public float getEngineRequestPower(int engine) {
		return engine >= 0 && engine < EngineCount ? enginePowers[engine] : 0f;
	}

	// ---- Autopilot: the modes are the aircraft's own (AutoPilot); these read and set them.

	AutoPilot autoPilot {
		get {
			return Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft != null ? Level.ActiveLevel.ActiveAircraft.AutoPilot : null;
		}
	}

	public bool isAutoPilot_ALT_On { get { return autoPilot != null && autoPilot.altOn; } }
	public bool isAutoPilot_HDG_On { get { return autoPilot != null && autoPilot.hdgOn; } }
	public bool isAutoPilot_SPD_On { get { return autoPilot != null && autoPilot.spdOn; } }
	public bool isAutoPilot_VS_On { get { return autoPilot != null && autoPilot.vsOn; } }

	public void setAutoPilot_ALT_On(bool on) { if (autoPilot != null) autoPilot.altOn = on; }
	public void setAutoPilot_HDG_On(bool on) { if (autoPilot != null) autoPilot.hdgOn = on; }
	public void setAutoPilot_SPD_On(bool on) { if (autoPilot != null) autoPilot.spdOn = on; }
	public void setAutoPilot_VS_On(bool on) { if (autoPilot != null) autoPilot.vsOn = on; }

	// ---- Keyboard

	protected virtual void Update() {
		PitchYaw = new Vector3((Input.acceleration.y - calibration.y) * 90f, 0f, (Input.acceleration.x - calibration.x) * 90f);
		Pitch = PitchYaw.x;
		YawNoSens = PitchYaw.z;

		if (Level.ActiveLevel == null || Level.ActiveLevel.ActiveAircraft == null) return;

		if (KeyDown("KeyPause")) TogglePause();

		if (Master.Paused || Master.GameState != eGameState.PLAYING) return;

		if (KeyDown("KeyThrottleUp")) Potenza += throttleStep;
		else if (Key("KeyThrottleUp")) Potenza += throttleRate * Time.deltaTime;
		if (KeyDown("KeyThrottleDown")) Potenza -= throttleStep;
		else if (Key("KeyThrottleDown")) Potenza -= throttleRate * Time.deltaTime;

		if (KeyDown("KeyFlaps")) NextFlaps();
		if (KeyDown("KeyGear")) ToggleGear();
		if (KeyDown("KeyAirbrake")) Airbrake = Airbrake > 0f ? 0f : 1f;
		if (KeyDown("KeyReverser")) Inversori = Inversori > 0f ? 0f : 1f;
		if (KeyDown("KeyCamera")) Master.CameraView = (Master.CameraView + 1) % 3;

		ShowThrottle();
	}

	static bool Key(string action) {
		string key;
		return InputKeys.Keys.TryGetValue(action, out key) && Input.GetKey(key);
	}

	static bool KeyDown(string action) {
		string key;
		return InputKeys.Keys.TryGetValue(action, out key) && Input.GetKeyDown(key);
	}

	void TogglePause() {
		if (Master.GameState != eGameState.PLAYING) return;
		if (Master.Paused) {
			Master.Paused = false;
			Time.timeScale = timeScaleBeforePause;
		} else {
			timeScaleBeforePause = Time.timeScale;
			Master.Paused = true;
			Time.timeScale = 0f;
		}
	}

	void NextFlaps() {
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		int next = 0;
		for (int i = 0; i < flapStops.Length; i++)
			if (aircraft.Flaps >= flapStops[i] - 0.001f) next = (i + 1) % flapStops.Length;
		aircraft.SetFlaps(flapStops[next]);
	}

	void ToggleGear() {
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		if (aircraft.LandingGearState == eGearState.UP || aircraft.LandingGearState == eGearState.TOUP || aircraft.LandingGearState == eGearState.UNLOCK)
			aircraft.SetLandingGearDown();
		else
			aircraft.SetLandingGearUp();
	}

	/// <summary>
	/// The throttle levers of the cockpit follow the throttle.
	/// </summary>
	void ShowThrottle() {
		if (Manager.instance == null) return;
		foreach (string name in new[] { "0_Throttle", "2_Throttle", "4_Throttle", "5_Throttle" }) {
			UISlider slider = Manager.instance.getControl(name).GetComponent<UISlider>();
			if (slider != null) slider.value = potenza;
		}
		for (int i = 0; i < EngineCount; i++) {
			UISlider slider = Manager.instance.getControl("1_Engine" + (i + 1)).GetComponent<UISlider>();
			if (slider != null) slider.value = enginePowers[i];
		}
	}

	// ---- Cockpit controls (the scene's wiring of each control, by its name)

	/// <summary>
	/// A press on a cockpit control.
	/// </summary>
	internal void OnControlClick(string control) {
		if (Level.ActiveLevel == null) return;
		if (control == "GUIMessage") {
			Manager.instance.GUIMessage.skipMessage();
			return;
		}
		if (control == "SwitchR" || control == "SwitchL") {
			// Each selector steps through its three panels: 0-2 on the right, 3-5 on the left.
			int first = control == "SwitchR" ? 0 : 3;
			int current = Level.ActiveLevel.CurrentPanelIndex;
			Level.ActiveLevel.CurrentPanelIndex = current >= first && current < first + 3 ? first + (current - first + 1) % 3 : first;
			return;
		}
		if (Level.ActiveLevel.ActiveAircraft == null || Master.GameState != eGameState.PLAYING) return;

		string function = control.Length > 2 && control[1] == '_' ? control.Substring(2) : control;
		if (function.StartsWith("EngineSwitch")) {
			int engine = int.Parse(function.Substring("EngineSwitch".Length)) - 1;
			setEngineSwitch(engine, !getEngineSwitch(engine));
			return;
		}
		switch (function) {
			case "Flaps": NextFlaps(); break;
			case "GearSwitch":
			case "Gear_And_AirBrakeBR": ToggleGear(); break;
			case "SimpleBrakeBR": Airbrake = Airbrake > 0f ? 0f : 1f; break;
			case "Throttle": Inversori = Inversori > 0f ? 0f : 1f; break;
			case "APU": isApuOn = !isApuOn; break;
			case "ALT": setAutoPilot_ALT_On(!isAutoPilot_ALT_On); break;
			case "HDG": setAutoPilot_HDG_On(!isAutoPilot_HDG_On); break;
			case "SPD": setAutoPilot_SPD_On(!isAutoPilot_SPD_On); break;
			case "VS": setAutoPilot_VS_On(!isAutoPilot_VS_On); break;
			case "defuelLeft": isDefuelingLeft = !isDefuelingLeft; break;
			case "defuelRight": isDefuelingRight = !isDefuelingRight; break;
			case "Nose": isAircraftOptionAOn = !isAircraftOptionAOn; break;
			case "Pedana": isAircraftOptionBOn = !isAircraftOptionBOn; break;
		}
	}

	/// <summary>
	/// A cockpit lever or knob moved to value (0..1).
	/// </summary>
	internal void OnControlSlide(string control, float value) {
		if (Level.ActiveLevel == null || Level.ActiveLevel.ActiveAircraft == null || Master.GameState != eGameState.PLAYING) return;

		string function = control.Length > 2 && control[1] == '_' ? control.Substring(2) : control;
		AutoPilot pilot = autoPilot;
		if (function.StartsWith("Engine")) {
			int engine = int.Parse(function.Substring("Engine".Length)) - 1;
			if (engine >= 0 && engine < EngineCount) enginePowers[engine] = value;
			return;
		}
		switch (function) {
			case "Throttle": if (value != potenza) Potenza = value; break;
			case "Flaps": Level.ActiveLevel.ActiveAircraft.SetFlaps(value * flapStops[flapStops.Length - 1]); break;
			case "SimpleBrakeBR":
			case "Gear_And_AirBrakeBR": Airbrake = value; break;
			// The knobs of the autopilot: altitude up to the knob's maxValue (ft), heading, vertical
			// speed -6000..6000 ft/min, speed up to 1000 knots.
			case "ALT": pilot.altTarget = value * M.Ft_m(Manager.instance.getControl(control).GetComponent<GUI_AutopilotRotor_ALT>().maxValue); break;
			case "HDG": pilot.hdgTarget = value * 360f; break;
			case "VS": pilot.vsTarget = (value * 2f - 1f) * M.Ft_m(6000f) / 60f; break;
			case "SPD": pilot.spdTarget = value * M.kts_ms(1000f); break;
		}
	}
}
