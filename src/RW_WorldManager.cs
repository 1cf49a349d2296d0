using UnityEngine;

/// <summary>
/// The world around the flight: the HD zone shown (loaded by its terrain manager), where the
/// aircraft is in latitude and longitude, and the conversion from coordinates to world positions.
/// The zone's z axis points north and its x axis east.
/// </summary>
public class RW_WorldManager : MonoBehaviour
{
	public static RW_WorldManager instance;

	/// <summary>
	/// Loads the HD zone part by part and keeps the current coordinates while flying.
	/// </summary>
	public RW_TerrainManagerHD TerrainManagerHD;

	/// <summary>
	/// The zone the terrain manager loads.
	/// </summary>
	[HideInInspector]
	public RW_ZoneHD CurrentZoneHD;

	/// <summary>
	/// Where the aircraft is, in degrees.
	/// </summary>
	[HideInInspector]
	public float CurrentLatitude;
	[HideInInspector]
	public float CurrentLongitude;

	/// <summary>
	/// World heading of true north, in degrees: 0, as the zone's z axis points north.
	/// </summary>
	public float PoleHeading = 0f;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Puts the world at the zone just loaded: the current place is the zone's origin (the flight
	/// moves it on from there) and the sky is set over it.
	/// </summary>
	public void Repos()
	{
		CurrentLatitude = CurrentZoneHD.Latitude;
		CurrentLongitude = CurrentZoneHD.Longitude;

		TOD_Sky.Instance.World.Latitude = CurrentLatitude;
		TOD_Sky.Instance.World.Longitude = CurrentLongitude;
	}

	/// <summary>
	/// The world position of a place on the ground, from the origin of the loaded zone.
	/// </summary>
	public Vector3 WorldPositionFromCoords(float Latitude, float Longitude)
	{
		return TerrainManagerHD.WorldPositionFromCoords(Latitude, Longitude);
	}
}
