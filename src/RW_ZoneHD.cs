/// <summary>
/// An HD zone of the world: the detailed terrain around a place, in Parts pieces
/// ("rworld/HD/" + ID + "/Terrain01" and on) with its Elements, laid out around the zone's origin
/// at Latitude and Longitude.
/// </summary>
public class RW_ZoneHD
{
	public string ID = string.Empty;

	public float Latitude;

	public float Longitude;

	/// <summary>
	/// Terrain pieces of the zone.
	/// </summary>
	public int Parts = 4;

	public RW_ZoneHD(string id, float latitude, float longitude)
	{
		this.ID = id;
		this.Latitude = latitude;
		this.Longitude = longitude;
	}
}
