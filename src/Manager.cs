using UnityEngine;

/// <summary>
/// The cockpit HUD of a level: the radio (GUIMessage), the panels of controls (0 to 5, the one of
/// Level.CurrentPanelIndex shown) and the panel selector (SwitchR for panels 0-2, SwitchL for 3-5).
/// Controls are found by name; a control's panel is the digit its name starts with.
/// </summary>
public class Manager : MonoBehaviour
{
	public static Manager instance;

	public const int PanelCount = 6;

	/// <summary>
	/// The controls of the cockpit, by panel. Sliders are moved, the others pressed; the defuel
	/// buttons sit on the fuel panel.
	/// </summary>
	private static readonly string[] sliderControls =
	{
		"0_Throttle", "0_Gear_And_AirBrakeBR",
		"1_Engine1", "1_Engine2", "1_Engine3", "1_Engine4",
		"2_Throttle", "2_Flaps", "2_SimpleBrakeBR",
		"3_ALT", "3_HDG", "3_SPD", "3_VS",
		"4_Throttle", "4_Gear_And_AirBrakeBR",
		"5_Throttle", "5_Gear_And_AirBrakeBR"
	};
	private static readonly string[] buttonControls =
	{
		"1_EngineSwitch1", "1_EngineSwitch2", "1_EngineSwitch3", "1_EngineSwitch4", "1_APU",
		"2_GearSwitch",
		"4_FuelPanel", "4_Nose", "4_Pedana"
	};

	public GUIMessage GUIMessage { get; private set; }

	private GameObject panelSelector;
	private GameObject[] panels = new GameObject[PanelCount];
	private int shownPanel = -1;

	private void Awake()
	{
		instance = this;

		for (int i = 0; i < PanelCount; i++)
		{
			panels[i] = new GameObject("Panel" + i);
			panels[i].transform.SetParent(transform, false);
			panels[i].SetActive(false);
		}

		panelSelector = new GameObject("PanelSelector");
		panelSelector.transform.SetParent(transform, false);

		foreach (string control in sliderControls)
		{
			string controlName = control;
			UISlider slider = getControl(controlName).gameObject.AddComponent<UISlider>();
			slider.value = 0f;
			slider.onChange.Add(new EventDelegate(delegate {
				InputManager.ActiveInputManager.OnControlSlide(controlName, slider.value);
			}));
		}
		foreach (string control in buttonControls)
		{
			getControl(control);
		}
		// The altitude knob: its range (maxValue, ft) is the scale of the autopilot's altitude.
		getControl("3_ALT").gameObject.AddComponent<GUI_AutopilotRotor_ALT>();
		Transform fuelPanel = getControl("4_FuelPanel").transform;
		MakeControl("defuelLeft", fuelPanel);
		MakeControl("defuelRight", fuelPanel);
		getControl("SwitchR");
		getControl("SwitchL");

		GUIMessage = MakeRadio();
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	private void Update()
	{
		int current = Level.ActiveLevel != null ? Level.ActiveLevel.CurrentPanelIndex : 0;
		if (current != shownPanel)
		{
			for (int i = 0; i < PanelCount; i++)
			{
				panels[i].SetActive(i == current);
			}
			shownPanel = current;
		}
	}

	/// <summary>
	/// The control of that name; one the cockpit lacks is made (plain) on its panel.
	/// </summary>
	public SingleControlManager getControl(string name)
	{
		Transform parent = panelOf(name);
		Transform found = parent.Find(name);
		if (found != null)
		{
			SingleControlManager control = found.GetComponent<SingleControlManager>();
			if (control != null)
			{
				return control;
			}
		}
		return MakeControl(name, parent);
	}

	/// <summary>
	/// Shows or hides the panel selector, so the pilot can (or cannot) change panel.
	/// </summary>
	public void showPanelSelector(bool show, bool animated)
	{
		panelSelector.SetActive(show);
	}

	private Transform panelOf(string name)
	{
		if (name.Length > 1 && name[1] == '_' && name[0] >= '0' && name[0] < '0' + PanelCount)
		{
			return panels[name[0] - '0'].transform;
		}
		return panelSelector.transform;
	}

	private static SingleControlManager MakeControl(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.AddComponent<UISprite>();
		return name.StartsWith("1_EngineSwitch") ? go.AddComponent<SingleControlManager_Switch>() : go.AddComponent<SingleControlManager>();
	}

	/// <summary>
	/// The radio: its label, the speaker's face, its sound and the hider that slides it away.
	/// </summary>
	private GUIMessage MakeRadio()
	{
		GameObject go = new GameObject("GUIMessage");
		go.SetActive(false);
		go.transform.SetParent(transform, false);

		go.AddComponent<AudioSource>();
		GameObject radioOnOff = new GameObject("radio-onoff");
		radioOnOff.transform.SetParent(go.transform, false);
		radioOnOff.AddComponent<AudioSource>();

		// Serialized references the scene would fill are made here when nothing filled them.
		// Pressing the radio skips its message.
		SingleControlManager radioControl = go.AddComponent<SingleControlManager>();
		SingleControlManager_Hider hider = go.AddComponent<SingleControlManager_Hider>();
		if (hider.target == null)
		{
			hider.target = radioControl;
		}

		GUIMessage radio = go.AddComponent<GUIMessage>();
		if (radio.Label == null)
		{
			radio.Label = MakeChild<UILabel>(go, "Label");
		}
		if (radio.Face == null)
		{
			radio.Face = MakeChild<UISprite>(go, "Face");
		}
		radio.Face.spriteName = TextMessageEntity.DefaultExpression;

		go.SetActive(true);
		return radio;
	}

	private static T MakeChild<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}
}
