using UnityEngine;

/// <summary>
/// A place on the globe, in degrees (north and east positive).
/// </summary>
public class RW_Coordinate
{
	public float Latitude;

	public float Longitude;

	/// <summary>
	/// Longitude and latitude as the map's x and y.
	/// </summary>
	public Vector2 Coordinate
	{
		get
		{
			return new Vector2(this.Longitude, this.Latitude);
		}
	}
}
