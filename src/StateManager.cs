using UnityEngine;

/// <summary>
/// The flight state the HUD and the mission steps read, taken from the active aircraft each frame:
/// speeds in m/s, altitude in metres above the ground, and the mission target.
/// </summary>
public class StateManager : MonoBehaviour
{
	public static StateManager ActiveStateManager;

	public float Speed;
	/// <summary>
	/// Change of Speed since the last frame.
	/// </summary>
	public float DeltaSpeed;
	public float Altitude;
	public float VerticalSpeed;
	public bool IsOverSea;
	public Vector3 AircraftPosition;
	public Vector3 AircraftEulerAngles;

	/// <summary>
	/// Metres covered over the ground; a step may reset it to count from its start.
	/// </summary>
	public float distanceFlied;

	public bool missionTargetSelected;
	private RW_NavigationTarget missionTarget;


	private void Awake()
	{
		ActiveStateManager = this;
	}

	private void OnDestroy()
	{
		if (ActiveStateManager == this)
		{
			ActiveStateManager = null;
		}
	}

	private void Update()
	{
		if (Level.ActiveLevel == null || Level.ActiveLevel.ActiveAircraft == null)
		{
			return;
		}
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;

		DeltaSpeed = aircraft.Velocita - Speed;
		Speed = aircraft.Velocita;
		Altitude = aircraft.Altitude;
		VerticalSpeed = aircraft.Velocity.y;
		IsOverSea = aircraft.isOverSea;

		// Flown, not moved: the placing at the start position is no distance.
		distanceFlied += aircraft.Velocita * Time.deltaTime;
		AircraftPosition = aircraft.transform.position;
		AircraftEulerAngles = aircraft.transform.eulerAngles;
	}

	public void SetMissionTarget(RW_NavigationTarget target)
	{
		missionTarget = target;
		missionTargetSelected = target != null;
	}

	/// <summary>
	/// Ground distance to the selected target, or to the mission's runway when none is selected.
	/// </summary>
	public float DistanceForMissionPoint()
	{
		if (!missionTargetSelected && RW_NavigationManager.instance == null)
		{
			return float.MaxValue;
		}
		Vector3 distance = getMissionPoint() - AircraftPosition;
		distance.y = 0f;
		return distance.magnitude;
	}

	/// <summary>
	/// Where the navigation leads: the selected target, else the mission's runway.
	/// </summary>
	internal Vector3 getMissionPoint()
	{
		if (missionTargetSelected)
		{
			return missionTarget.getWorldPosition();
		}
		return RW_NavigationManager.instance.ils.position;
	}
}
