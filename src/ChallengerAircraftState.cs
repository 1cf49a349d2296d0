/// <summary>
/// The state a mission's aircraft starts in: throttle, speed (an aircraft with speed starts in
/// flight), gear, share of each tank, damages, and each engine's state and efficiency (1 is
/// undamaged). Missions change what they need before the level wakes.
/// </summary>
public class ChallengerAircraftState
{
	/// <summary>
	/// Speed of a start in flight, m/s.
	/// </summary>
	const float flightSpeed = 130f;
	const float flightPotenza = 0.5f;
	const int engineCount = 4;

	public float startPotenza;
	public float startSpeed;
	public eGearState startGearState;
	public float startTankLeft = 1f;
	public float startTankRight = 1f;
	public DamagesManager damageStatus = new DamagesManager();
	public Engine.EngineState[] StartEngineStates = new Engine.EngineState[engineCount];
	public float[] EngineEfficencies = new float[engineCount];

	/// <summary>
	/// On the ground with the engines off.
	/// </summary>
	public ChallengerAircraftState() : this(false, false)
	{
	}

	/// <summary>
	/// In flight or on the ground, with the engines running or off.
	/// </summary>
	public ChallengerAircraftState(bool inFlight, bool enginesStarted)
	{
		startPotenza = inFlight ? flightPotenza : 0f;
		startSpeed = inFlight ? flightSpeed : 0f;
		startGearState = inFlight ? eGearState.UP : eGearState.DOWN;
		for (int i = 0; i < engineCount; i++)
		{
			StartEngineStates[i] = enginesStarted ? Engine.EngineState.Started : Engine.EngineState.Off;
			EngineEfficencies[i] = 1f;
		}
	}

	/// <summary>
	/// At the scenario's start point with the engines running: in flight when the point is out on
	/// the approach (relational), unless the aircraft is said to be on the ground.
	/// </summary>
	public ChallengerAircraftState(ChallengerRelativePosition startFling, bool isOnGround = false) : this(startFling.isRelational && !isOnGround, true)
	{
	}
}
