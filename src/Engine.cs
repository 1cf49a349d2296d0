using UnityEngine;

/// <summary>
/// One engine. Its switch (InputManager.getEngineSwitch) starts it: with the throttle at idle it
/// spools up for startTime seconds and runs; opening the throttle during the start aborts it
/// (ToFast), and with its tank empty it never lights (ToLate). Running, it follows its throttle
/// (getEngineRequestPower) at spoolRate. Damage lowers its efficiency; at none left it is Broken.
/// A fire cuts its power and burns its efficiency until the switch is turned off. Switching off
/// stops it and puts out a fire.
/// </summary>
public class Engine : ReplayObject
{
	public enum EngineState
	{
		Off,
		Starting,
		Started,
		Broken,
		Fired
	}

	public enum EngineDisplayState
	{
		Off,
		Starting,
		Started
	}

	public enum EngineStartFailure
	{
		None,
		ToFast,
		ToLate
	}

	public struct EngineNoiseData
	{
		public float pitch;
		public float volume;
		public float pan;
	}

	public EngineState state = EngineState.Off;

	public EngineState CurrentEngineState
	{
		get { return state; }
	}

	public EngineDisplayState engineDisplayState
	{
		get
		{
			if (state == EngineState.Started)
				return EngineDisplayState.Started;

			if (state == EngineState.Starting)
				return EngineDisplayState.Starting;

			return EngineDisplayState.Off;
		}
	}

	public EngineStartFailure LastEngineStartFailure = EngineStartFailure.None;

	public ParticleSystem fireEffect;
	public ParticleSystem smokeEffect;

	// Seconds from the switch to idle; throttle change per second; throttle above which a start
	// fails; efficiency lost per second in a fire without a rate given.
	private const float startTime = 5f;
	private const float spoolRate = 0.4f;
	private const float idleRequest = 0.05f;
	private const float defaultFireDamage = 0.05f;

	private float efficency = 1f;
	private float currentPower = 0f;
	private float rotation = 0f;
	private float oil = 0f;
	private float fireDamage = defaultFireDamage;
	private float startingTime = 0f;

	private EnginesManager manager;
	private int index;

	private void Awake()
	{
		manager = GetComponentInParent<EnginesManager>();
	}

	protected override void Start()
	{
		base.Start();
		index = System.Array.IndexOf(manager.engines, this);
	}

	private void FixedUpdate()
	{
		if (Master.Replay || Master.GameState != eGameState.PLAYING)
			return;

		bool switchOn = InputManager.ActiveInputManager.getEngineSwitch(index);
		float request = InputManager.ActiveInputManager.getEngineRequestPower(index);

		switch (state)
		{
			case EngineState.Off:

				if (switchOn)
				{
					if (request > idleRequest)
					{
						LastEngineStartFailure = EngineStartFailure.ToFast;
					}
					else
					{
						state = EngineState.Starting;
						startingTime = 0f;
					}
				}
				break;

			case EngineState.Starting:

				startingTime += Time.deltaTime;

				if (!switchOn)
				{
					state = EngineState.Off;
				}
				else if (request > idleRequest)
				{
					// Power before the engine runs: the start is lost.
					LastEngineStartFailure = EngineStartFailure.ToFast;
					state = EngineState.Off;
					SmokePuff();
				}
				else if (startingTime >= startTime)
				{
					if (HasFuel())
					{
						LastEngineStartFailure = EngineStartFailure.None;
						state = efficency > 0f ? EngineState.Started : EngineState.Broken;
						currentPower = 0f;
					}
					else if (startingTime >= startTime * 2f)
					{
						// The starter turns on, but nothing lights.
						LastEngineStartFailure = EngineStartFailure.ToLate;
						state = EngineState.Off;
					}
				}
				break;

			case EngineState.Started:

				if (!switchOn)
					state = EngineState.Off;
				else if (!HasFuel())
					state = EngineState.Off;
				else
					currentPower = Mathf.MoveTowards(currentPower, Mathf.Clamp01(request), spoolRate * Time.deltaTime);
				break;

			case EngineState.Broken:

				if (!switchOn)
					state = EngineState.Off;
				break;

			case EngineState.Fired:

				efficency = Mathf.Max(0f, efficency - fireDamage * Time.deltaTime);

				if (!switchOn)
				{
					state = EngineState.Off;
					fireEffect.Stop();
					SmokePuff();
				}
				break;
		}

		if (state != EngineState.Started)
			currentPower = 0f;

		// Spool: idle is a quarter of the full speed; the start brings it there.
		float targetRotation = 0f;
		if (state == EngineState.Started)
			targetRotation = 0.25f + 0.75f * currentPower;
		else if (state == EngineState.Starting)
			targetRotation = 0.25f * Mathf.Clamp01(startingTime / startTime);

		rotation = Mathf.MoveTowards(rotation, targetRotation, Time.deltaTime * 0.5f);

		float targetOil = state == EngineState.Started ? 0.6f + 0.4f * currentPower : rotation * 2.4f;
		oil = Mathf.Lerp(oil, targetOil, Time.deltaTime);
	}

	private bool HasFuel()
	{
		FuelManager fuel = manager.GetComponentInParent<AircraftBase>().fuelManager;
		return fuel.getTankRatio(isLeft() ? FuelManager.TankPosition.Left : FuelManager.TankPosition.Right) > 0f;
	}

	/// <summary>
	/// Engines in the left half of the array sit on the left wing.
	/// </summary>
	internal bool isLeft()
	{
		return index < manager.engines.Length / 2f - 0.01f;
	}

	/// <summary>
	/// Thrust given, 0..1 of the full power.
	/// </summary>
	internal float Output
	{
		get { return state == EngineState.Started ? currentPower * efficency : 0f; }
	}

	internal bool Working
	{
		get { return state == EngineState.Started; }
	}

	internal EngineNoiseData Noise
	{
		get
		{
			EngineNoiseData noise = new EngineNoiseData();
			noise.pitch = rotation;
			noise.volume = rotation > 0.001f ? Mathf.Clamp01(0.2f + rotation) : 0f;
			noise.pan = manager.engines.Length > 1 ? -1f + 2f * index / (manager.engines.Length - 1) : 0f;
			return noise;
		}
	}

	/// <summary>
	/// Takes away efficiency (0..1); with none left a running engine breaks down.
	/// </summary>
	public void BrokeEngine(float damage)
	{
		efficency = Mathf.Clamp01(efficency - damage);

		if (efficency <= 0f && (state == EngineState.Started || state == EngineState.Starting))
		{
			state = EngineState.Broken;
			SmokePuff();
		}
	}

	/// <summary>
	/// Sets the engine on fire; damage is the efficiency it loses each second while burning.
	/// </summary>
	public void FireEngine(float damage = defaultFireDamage)
	{
		fireDamage = damage;
		state = EngineState.Fired;
		fireEffect.Play();
	}

	public void SmokePuff()
	{
		smokeEffect.Play();
	}

	/// <summary>
	/// Oil pressure: about 0.6 at idle, 1 at full power, rising with the start.
	/// </summary>
	public float getCurrenOil()
	{
		return oil;
	}

	public override ObjectFrame RecordReplayFrame()
	{
		ObjectFrameEngine frame = new ObjectFrameEngine();
		frame.Position = transform.position;
		frame.EulerAngles = transform.eulerAngles;
		frame.state = state;
		frame.efficency = efficency;
		frame.effectName = state == EngineState.Fired ? "fire" : string.Empty;
		frame.noise = Noise;
		frame.currentRotation = rotation;
		return frame;
	}

	public override void SetReplayFrame(ObjectFrame Frame)
	{
		ObjectFrameEngine frame = Frame as ObjectFrameEngine;

		if (frame.state == EngineState.Fired && state != EngineState.Fired)
			fireEffect.Play();

		if (frame.state != EngineState.Fired && state == EngineState.Fired)
			fireEffect.Stop();

		state = frame.state;
		efficency = frame.efficency;
		rotation = frame.currentRotation;
	}
}
