using UnityEngine;

/// <summary>
/// A camera that follows the active aircraft from the place it starts at, taken in the
/// aircraft's frame (behind and above it), looking at it.
/// </summary>
public class AircraftCamera : MonoBehaviour
{
	protected Vector3 startPosition;

	private void Start()
	{
		Init();
	}

	public virtual void Init()
	{
		startPosition = transform.localPosition;
	}

	public virtual void Update()
	{
		Transform aircraft = Level.ActiveLevel.ActiveAircraft.transform;

		transform.position = aircraft.TransformPoint(startPosition);
		transform.LookAt(aircraft);
	}
}
