/*
 * Drives a WindZone from the active level: its facing every frame, and in UpdateEvery its
 * strength, with turbulence at half that strength.
 */
using UnityEngine;

public class AircraftWind : UpdateEveryBase
{
	private WindZone wind;

	private void Awake()
	{
		wind = GetComponent<WindZone>();
	}

	private void Update()
	{
		// The wind's x is negated and y dropped.
		transform.LookAt(transform.position + new Vector3(0f - Level.ActiveLevel.ActiveAircraft.wind.x, 0f, Level.ActiveLevel.ActiveAircraft.wind.z) * 10f);
	}

	protected override void UpdateEvery()
	{
		wind.windMain = Level.ActiveLevel.WindForce;
		wind.windTurbulence = Level.ActiveLevel.WindForce / 2f;
		base.UpdateEvery();
	}
}
