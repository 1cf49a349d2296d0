/// <summary>
/// A named point of the world (airports derive from it).
/// </summary>
public class RW_Waypoint
{
	public string Ident = string.Empty;

	/// <summary>
	/// The kind of point as a code; airports are "X".
	/// </summary>
	public string Type = string.Empty;

	public float Latitude;

	public float Longitude;

	/// <summary>
	/// Unique text built from the ident and the coordinates.
	/// </summary>
	public string uid = string.Empty;
}
