using UnityEngine;

/// <summary>
/// What every aircraft has under the flight model in Aircraft: its state, the controls it reads
/// from InputManager, the tuning of the prefab, its parts (model, surfaces, wheels, audio,
/// effects) and its subsystems (engines, fuel, damage, autopilot, weather). The landing gear and
/// the crash live here; flaps, surfaces, spoilers and reversers are drawn here and may be drawn
/// otherwise by each model.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class AircraftBase : ReplayObject
{
	// ---- State

	public eAereoState Stato = eAereoState.ATERRA;
	public eGearState LandingGearState = eGearState.DOWN;

	/// <summary>
	/// Airspeed along the nose, m/s.
	/// </summary>
	public float Velocita = 0f;

	/// <summary>
	/// Velocity and acceleration measured from the change of position, wind included.
	/// </summary>
	public Vector3 Velocity = Vector3.zero;
	public Vector3 Accel = Vector3.zero;
	protected Vector3 lastPosition;

	/// <summary>
	/// Height above the ground or the sea below, m; refreshed every AltitudeUpdateInterval.
	/// </summary>
	public float Altitude = 0f;
	public float AltitudeUpdateInterval = 0.1f;
	protected float altitudeTimeLeft = 0f;
	public bool isOverSea = false;

	// Lift (m/s²), drag (N) and the acceleration they leave along the nose (m/s²).
	public float Portanza = 0f;
	public float Resistenza = 0f;
	public float Accelerazione = 0f;

	public bool Stallo = false;
	protected float stalloTime = 0f;

	// Wheel contacts counted in each 0.3 s window on the ground; none means airborne.
	public int wheelTouches = 0;
	protected float wheelTouchesTimeLeft = 0.3f;

	/// <summary>
	/// The place (TargetTag) of the last landing; empty when none.
	/// </summary>
	public string AtterratoIn = string.Empty;

	/// <summary>
	/// The "over_..." ground zone the aircraft is in, which names the surface of every contact but
	/// the runway itself.
	/// </summary>
	protected GameObject AircraftOver = null;

	protected bool fuseSkidding = false;

	// Arresting wire of a carrier.
	public bool HookEnabled = false;
	protected bool Agganciato = false;
	protected int WireNumber = 0;

	// ---- Controls (read from InputManager in Update, or set by the cockpit)

	public float AsseH = 0f;
	public float AsseV = 0f;
	protected float inputHorizontal = 0f;
	protected float inputVertical = 0f;
	public float RudderValue = 0f;
	public float inversori = 0f;
	public float AirBrake = 0f;
	public float Flaps = 0f;

	/// <summary>
	/// Wheel brake lever, 0..1: the brakes hold as the power comes off.
	/// </summary>
	public float GearBrake = 1f;

	public bool ApuOn = false;
	public bool AsmOn = true;
	public bool antiIceOn = false;
	public bool AntiIceOn { get { return antiIceOn; } set { antiIceOn = value; } }

	public bool DefuelLeft = false;
	public bool DefuelRight = false;

	/// <summary>
	/// Fuel transfer between the tanks: positive moves fuel from left to right.
	/// </summary>
	public float FuelMoveValue = 0f;

	public bool OptionA = false;
	public bool OptionB = false;
	public float OptionAState = 0f;
	public float OptionBState = 0f;

	public bool ControlsDisabled = false;

	public AutoPilot AutoPilot = new AutoPilot();

	// ---- Tuning (mass kg, speeds m/s, forces N, lifts m/s²)

	public float Massa = 70000f;
	public float MaxPower = 400000f;
	public float PotenzaInversori = 0.5f;
	public float AltTang = 11000f;

	public float StallSpeed = 60f;
	public float StableFlight = 120f;
	public float MaxLandingSpeed = 120f;
	public float MaxTaxiSpeed = 20f;
	public float MaxVerticalLandingSpeed = 5f;

	public float CoefficienteAerodinamica = 12.5f;
	public float CoefficienteAerodinamicaCarrello = 5f;
	public float CoefficienteAerodinamicoFreni = 25f;
	public float fattoreAerodinamicoTerra = 0.2f;
	protected float fattoreAerodinamicoRuntimeTerra = 0f;

	public float BasePortanzaVolo = 9.81f;
	public float BasePortanzaTerra = 7f;
	public float CoefficientePortanzaFlap = 0f;
	public float PerditaPortanzaFreni = 1.5f;
	public float FattorePortanzaProporzionale = 0.3f;
	public float InfluenzaAngoloNellaPortanzaVolo = 0f;
	public float InfluenzaAngoloNellaPortanzaTerra = 0f;
	public float FattoreInerzialeVelocita = 1f;

	public float SensibilitaBase = 0.4f;
	public float SensibilitaProporzionaleVelocita = 0.5f;
	public float SpeedFactorH = 1f;
	public float SpeedFactorV = 0.4f;
	public float RudderSensitivity = 0.15f;

	public float TakeOffTorque = 0.3f;
	public float FattorePotenzaFreni = 20000000000000f;
	public float simulateSteeringForce = 0.002f;

	/// <summary>
	/// Nose wheel authority by speed (Velocita / 100).
	/// </summary>
	public AnimationCurve steeringCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.3f, 0.1f), new Keyframe(1f, 0f));

	// Afterburner flame size at full power.
	protected float m_goBurnScaleOnX = 1f;
	protected float m_goBurnScaleOnY = 1f;
	protected float m_goBurnScaleOnZ = 1f;
	protected float m_goBurnScaleDelta = 0.1f;

	// ---- Parts

	protected Rigidbody RigidBody;

	public GameObject goModel;
	public GameObject goModelDestroyed;
	public GameObject goExplosion;
	public GameObject goSplash;

	public GameObject goAileronLeft;
	public GameObject goAileronRight;
	public GameObject goRudder;
	public GameObject goRudderb;
	public GameObject goRudderV;
	public GameObject goRudderVb;
	public GameObject[] goSpoilersx;
	public Transform[] InversorsPositive;
	public Transform[] InversorsNegative;
	protected float[] inversorLerpingState = new float[0];
	protected float aileronLeftAngle = 0f;
	protected float aileronRightAngle = 0f;
	protected float rudderAngle = 0f;

	public GameObject goBurnDx;
	public GameObject goBurnSx;
	public GameObject goWingDxTrailRenderer;
	public GameObject goWingSxTrailRenderer;
	protected TrailRenderer wingDxTrailRenderer;
	protected TrailRenderer wingSxTrailRenderer;
	public Material[] EmissionMaterials;

	public GameObject goAudioTurbina;
	public GameObject goAudioAlarm;
	public GameObject goAudioCrash;
	public GameObject goAudioExplosion;
	public GameObject goAudioGear;
	public GameObject goAudioFlap_Start;
	public GameObject goAudioFlap_Loop;
	public GameObject goAudioFlap_End;
	protected bool audioGearPlaying;
	protected bool audioExplosionPlaying;
	protected bool audioCrashPlaying;
	protected bool audioFlaps_Start_Playing;
	protected bool audioFlaps_Loop_Playing;
	protected bool audioFlaps_End_Playing;

	// Landing gear: a WheelCollider with its Wheel for each leg; the back one is the centre leg.
	public WheelCollider wheelFront;
	public WheelCollider wheelLeft;
	public WheelCollider wheelRight;
	public WheelCollider wheelBack;
	protected Wheel wheelFrontScript;
	protected Wheel wheelLeftScript;
	protected Wheel wheelRightScript;
	protected Wheel wheelBackScript;
	protected GameObject goWheelFront;
	protected GameObject goWheelLeft;
	protected GameObject goWheelRight;
	protected GameObject goWheelBack;
	public GameObject goWheelMeshFront;
	public GameObject[] goLandingMeshesOn;
	// Where the legs stand (the nose leg ahead of the centre of mass, the others just behind it).
	public Vector3 wheelFrontPosition = new Vector3(0f, -2f, 12f);
	public Vector3 wheelBackPosition = new Vector3(0f, -2f, -2f);
	protected Vector3 wheelLeftPosition = new Vector3(-3f, -2f, -1.5f);
	protected Vector3 wheelRightPosition = new Vector3(3f, -2f, -1.5f);
	protected bool LandingGearVisible = true;
	protected float timeGearLeft = 0f;

	protected int targetFlapsPositionIndex = 0;
	protected int currenFlapsPositionIndex = -1;
	protected string lastFlapsAnimationName = null;
	public bool flapsIsMoving = false;

	// ---- Subsystems

	public EnginesManager goEngineManager;
	public FuelManager fuelManager;
	public DamagesManager damageManager = new DamagesManager();
	public WeatherManager weatherManager = new WeatherManager();

	// ---- Replay and crash

	public ReplayCameraDynamicTarget replayCameraDynamicTarget;
	protected Rigidbody crashLookTarget;
	protected string collisionName = string.Empty;
	protected Vector3 collisionPosition;
	protected Vector3 collisionRotation;
	protected Vector3 collisionVelocity;
	protected string PendingReplayEvents = string.Empty;

	protected virtual void Awake()
	{
		RigidBody = GetComponent<Rigidbody>();
		RigidBody.mass = Massa;

		goWheelFront = wheelFront.gameObject;
		goWheelLeft = wheelLeft.gameObject;
		goWheelRight = wheelRight.gameObject;
		goWheelBack = wheelBack.gameObject;

		wheelFrontScript = goWheelFront.GetComponent<Wheel>();
		wheelLeftScript = goWheelLeft.GetComponent<Wheel>();
		wheelRightScript = goWheelRight.GetComponent<Wheel>();
		wheelBackScript = goWheelBack.GetComponent<Wheel>();

		wheelFront.transform.localPosition = wheelFrontPosition;
		wheelLeft.transform.localPosition = wheelLeftPosition;
		wheelRight.transform.localPosition = wheelRightPosition;
		wheelBack.transform.localPosition = wheelBackPosition;

		// The hull is solid: it meets the ground (a crash) and the zones of the airport.
		transform.Find("Colliders_Physic").GetComponent<Collider>().isTrigger = false;

		wingDxTrailRenderer = goWingDxTrailRenderer.GetComponent<TrailRenderer>();
		wingSxTrailRenderer = goWingSxTrailRenderer.GetComponent<TrailRenderer>();

		goModelDestroyed.SetActive(false);
	}

	protected override void Start()
	{
		base.Start();

		lastPosition = transform.position;

		// Reverser parts: one per engine, two for models that split them; spoilers: one per wing. A
		// prefab without them gets blank ones.
		int engines = goEngineManager.engines.Length;
		inversorLerpingState = new float[engines];
		InversorsPositive = CompleteParts(InversorsPositive, engines * 2, "InversorPositive");
		InversorsNegative = CompleteParts(InversorsNegative, engines * 2, "InversorNegative");

		if (goSpoilersx == null || goSpoilersx.Length == 0)
			goSpoilersx = new GameObject[] { BlankPart("SpoilerSx").gameObject, BlankPart("SpoilerDx").gameObject };

		if (LandingGearState == eGearState.UP || LandingGearState == eGearState.TOUP)
		{
			LandingGearState = eGearState.UP;
			PlayGearAnimation(1f, 1f);
			HideLandingGears();
		}
		else
		{
			ShowLandingGears();
		}
	}

	private Transform[] CompleteParts(Transform[] parts, int count, string partName)
	{
		if (parts != null && parts.Length >= count)
			return parts;

		Transform[] complete = new Transform[count];

		for (int i = 0; i < count; i++)
		{
			if (parts != null && i < parts.Length)
				complete[i] = parts[i];
			else
				complete[i] = BlankPart(partName + i);
		}

		return complete;
	}

	private Transform BlankPart(string partName)
	{
		Transform part = new GameObject(partName).transform;
		part.parent = transform;
		part.localPosition = Vector3.zero;
		return part;
	}

	/// <summary>
	/// Reads the controls the InputManager holds.
	/// </summary>
	protected virtual void Update()
	{
		if (Master.Replay)
			return;

		flapsIsMoving = lastFlapsAnimationName != null && goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName);

		if (Master.GameState != eGameState.PLAYING || Stato == eAereoState.ESPLOSO)
			return;

		InputManager input = InputManager.ActiveInputManager;

		// Without a running engine the reversers close (Aircraft eases them to zero).
		if (canUseInversor())
			inversori = input.Inversori;

		// A damaged spoiler stays closed.
		AirBrake = damageManager.airBrake.isCurrentyDamaged ? 0f : input.Airbrake;

		RudderValue = input.RudderValue;
		ApuOn = input.isApuOn;
		DefuelLeft = input.isDefuelingLeft;
		DefuelRight = input.isDefuelingRight;
		OptionA = input.isAircraftOptionAOn;
		OptionB = input.isAircraftOptionBOn;
	}

	protected bool canUseInversor()
	{
		foreach (Engine engine in goEngineManager.engines)
			if (engine.CurrentEngineState == Engine.EngineState.Started)
				return true;

		return false;
	}

	// ---- Surfaces

	/// <summary>
	/// Ailerons up to 30°, rudder 15°, elevators 20°.
	/// </summary>
	protected virtual void SetTail()
	{
		aileronLeftAngle = -AsseH * 30f;
		aileronRightAngle = AsseH * 30f;
		rudderAngle = -RudderValue * 15f;

		goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
		goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
		goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, rudderAngle, goRudder.transform.localEulerAngles.z);
		goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20f, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
		goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20f, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
	}

	/// <summary>
	/// Spoilers open up to 40°.
	/// </summary>
	protected virtual void SetAirbrake()
	{
		foreach (GameObject go in goSpoilersx)
			go.transform.localEulerAngles = new Vector3(-AirBrake * 40f, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);
	}

	/// <summary>
	/// Each running engine's reverser slides back up to 0.4 with the lever.
	/// </summary>
	protected virtual void RenderInversor()
	{
		for (int i = 0; i < goEngineManager.engines.Length; i++)
		{
			float target = goEngineManager.engines[i].CurrentEngineState == Engine.EngineState.Started ? inversori : 0f;

			inversorLerpingState[i] = Mathf.MoveTowards(inversorLerpingState[i], target, Time.deltaTime);
			InversorsPositive[i].localPosition = Vector3.forward * 0.4f * inversorLerpingState[i];
		}
	}

	/// <summary>
	/// Flap lever 0..40 in five stages (below 5, 12.5, 20, 32.5 and above): each lowers the stall
	/// speed and adds drag, the last three add lift.
	/// </summary>
	public virtual void SetFlaps(float Value)
	{
		Flaps = Value;

		if (Value < 5f)
		{
			targetFlapsPositionIndex = 0;
			StallSpeed = 60f;
			CoefficienteAerodinamica = 12.5f;
			CoefficientePortanzaFlap = 0f;
		}
		else if (Value < 12.5f)
		{
			targetFlapsPositionIndex = 1;
			StallSpeed = 58f;
			CoefficienteAerodinamica = 13f;
			CoefficientePortanzaFlap = 0f;
		}
		else if (Value < 20f)
		{
			targetFlapsPositionIndex = 2;
			StallSpeed = 56f;
			CoefficienteAerodinamica = 13.5f;
			CoefficientePortanzaFlap = 0.1f;
		}
		else if (Value < 32.5f)
		{
			targetFlapsPositionIndex = 3;
			StallSpeed = 54f;
			CoefficienteAerodinamica = 14f;
			CoefficientePortanzaFlap = 0.15f;
		}
		else
		{
			targetFlapsPositionIndex = 4;
			StallSpeed = 52f;
			CoefficienteAerodinamica = 14.5f;
			CoefficientePortanzaFlap = 0.2f;
		}
	}

	/// <summary>
	/// Lights of the cabin and the livery at night.
	/// </summary>
	public virtual void SetNight(bool NightOn)
	{
		if (EmissionMaterials == null)
			return;

		foreach (Material em in EmissionMaterials)
			em.SetColor("_EmissionColor", NightOn ? Color.white : Color.black);
	}

	// ---- Landing gear

	/// <summary>
	/// Lowers the gear (from up, or again from unlocked, which tries to lock the damaged leg).
	/// </summary>
	public void SetLandingGearDown()
	{
		if (LandingGearState == eGearState.UNLOCK)
		{
			ReplayRepairGearAnimation();
			damageManager.gear.isCurrentyDamaged = false;
			ShowLandingGears();
			LandingGearState = eGearState.DOWN;
			return;
		}

		if (LandingGearState != eGearState.UP && LandingGearState != eGearState.TOUP)
			return;

		ShowLandingGears();
		PlayGearAnimation(-1f, 1f);
		goAudioGear.GetComponent<AudioSource>().Play();

		timeGearLeft = GearAnimationLength();
		LandingGearState = eGearState.TODOWN;
	}

	/// <summary>
	/// Raises the gear; only in flight.
	/// </summary>
	public void SetLandingGearUp()
	{
		if (LandingGearState != eGearState.DOWN && LandingGearState != eGearState.UNLOCK)
			return;

		if (Stato != eAereoState.INVOLO && !Master.Replay)
			return;

		PlayGearAnimation(1f, 0f);
		goAudioGear.GetComponent<AudioSource>().Play();

		timeGearLeft = GearAnimationLength();
		LandingGearState = eGearState.TOUP;
	}

	/// <summary>
	/// End of the lowering: locked, or unlocked when a leg is damaged.
	/// </summary>
	protected void GearDown()
	{
		LandingGearState = damageManager.gear.isCurrentyDamaged ? eGearState.UNLOCK : eGearState.DOWN;
	}

	/// <summary>
	/// End of the raising: the wheels are stowed.
	/// </summary>
	protected void GearUp()
	{
		LandingGearState = eGearState.UP;
		HideLandingGears();
	}

	/// <summary>
	/// The damaged leg comes down and locks.
	/// </summary>
	protected void ReplayRepairGearAnimation()
	{
		AnimationState state = goModel.GetComponent<Animation>()[GearClipName(damageManager.gearInvolved)];
		state.speed = -1f;
		state.normalizedTime = 1f;
		goModel.GetComponent<Animation>().Blend(state.name);
		goAudioGear.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Gear clips run from down (start) to up (end): speed 1 raises, -1 lowers.
	/// </summary>
	private void PlayGearAnimation(float speed, float normalizedTime)
	{
		Animation animation = goModel.GetComponent<Animation>();

		foreach (DamagesManager.GearInvolved leg in new[] { DamagesManager.GearInvolved.Front, DamagesManager.GearInvolved.Center, DamagesManager.GearInvolved.Left, DamagesManager.GearInvolved.Right })
		{
			string clip = GearClipName(leg);

			// A broken leg hangs from its own clip.
			if (damageManager.gear.isCurrentyDamaged && SameLeg(leg, damageManager.gearInvolved))
				clip += "_broke";

			animation[clip].speed = speed;
			animation[clip].normalizedTime = normalizedTime;
			animation.Blend(clip);
		}
	}

	private float GearAnimationLength()
	{
		return goModel.GetComponent<Animation>()[GearClipName(DamagesManager.GearInvolved.Front)].length;
	}

	private static string GearClipName(DamagesManager.GearInvolved leg)
	{
		switch (leg)
		{
			case DamagesManager.GearInvolved.Left:
				return "gear_l";

			case DamagesManager.GearInvolved.Right:
				return "gear_r";

			case DamagesManager.GearInvolved.Center:
				return "gear_c";

			default:
				return "gear_f";
		}
	}

	private static bool SameLeg(DamagesManager.GearInvolved a, DamagesManager.GearInvolved b)
	{
		// The nose leg is Front for the models and Center in the replay frames.
		if (a == DamagesManager.GearInvolved.Center)
			a = DamagesManager.GearInvolved.Front;

		if (b == DamagesManager.GearInvolved.Center)
			b = DamagesManager.GearInvolved.Front;

		return a == b;
	}

	/// <summary>
	/// Wheels out; the damaged leg stays up.
	/// </summary>
	public virtual void ShowLandingGears()
	{
		LandingGearVisible = true;

		bool damaged = damageManager.gear.isCurrentyDamaged;

		wheelFrontScript.SetActive(!(damaged && SameLeg(damageManager.gearInvolved, DamagesManager.GearInvolved.Front)));
		wheelLeftScript.SetActive(!(damaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Left));
		wheelRightScript.SetActive(!(damaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Right));
		wheelBackScript.SetActive(true);

		foreach (GameObject go in goLandingMeshesOn)
			go.SetActive(true);
	}

	/// <summary>
	/// Wheels stowed.
	/// </summary>
	public virtual void HideLandingGears()
	{
		LandingGearVisible = false;

		wheelFrontScript.SetActive(false);
		wheelLeftScript.SetActive(false);
		wheelRightScript.SetActive(false);
		wheelBackScript.SetActive(false);

		foreach (GameObject go in goLandingMeshesOn)
			go.SetActive(false);
	}

	// ---- Crash

	/// <summary>
	/// The aircraft hits something and explodes: the wreck replaces the model, and out of the
	/// replay the mission is over.
	/// </summary>
	public void Collisione(string name)
	{
		// Once the wreck shows there is nothing left to break (the replay shows it again after
		// InitReplay).
		if (goModelDestroyed.activeSelf)
			return;

		Debug.Log("Collisione: " + name);

		collisionName = name;
		collisionPosition = transform.localPosition;
		collisionRotation = transform.localEulerAngles;
		collisionVelocity = Velocity;

		Stato = eAereoState.ESPLOSO;
		Stallo = false;

		goModel.SetActive(false);
		goModelDestroyed.SetActive(true);
		goModelDestroyed.GetComponent<AircraftBrokeManager>().Reset();

		// The replay camera follows the wreck.
		crashLookTarget = RigidBody;

		foreach (ParticleEmitter pe in goExplosion.GetComponentsInChildren<ParticleEmitter>())
			pe.emit = true;

		if (goBurnDx != null)
			goBurnDx.SetActive(false);

		if (goBurnSx != null)
			goBurnSx.SetActive(false);

		goWingDxTrailRenderer.GetComponent<TrailRenderer>().enabled = false;
		goWingSxTrailRenderer.GetComponent<TrailRenderer>().enabled = false;

		goAudioTurbina.GetComponent<AudioSource>().Stop();
		goAudioAlarm.GetComponent<AudioSource>().Stop();
		goAudioExplosion.GetComponent<AudioSource>().Play();

		goWheelFront.GetComponent<Collider>().enabled = false;
		goWheelBack.GetComponent<Collider>().enabled = false;
		goWheelRight.GetComponent<Collider>().enabled = false;
		goWheelLeft.GetComponent<Collider>().enabled = false;

		if (!Master.Replay)
			Level.ActiveLevel.GameOver(Localization.Get("msg_gameover_crash"));
	}

	/// <summary>
	/// The hull touching anything is a crash.
	/// </summary>
	protected virtual void OnCollisionEnter(Collision collision)
	{
		if (!Master.Replay)
			Collisione(collision.collider.name);
	}

	/// <summary>
	/// Ground zones named "over_..." tell what the wheels roll on.
	/// </summary>
	protected virtual void OnTriggerEnter(Collider other)
	{
		if (other.name.StartsWith("over_"))
			AircraftOver = other.gameObject;
	}

	protected virtual void OnTriggerExit(Collider other)
	{
		if (AircraftOver == other.gameObject)
			AircraftOver = null;
	}
}
