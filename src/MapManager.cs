using UnityEngine;

/// <summary>
/// The world map, on its orthographic camera: it places coordinates on the map. The map is a
/// Mercator map (longitude -180..180 and latitude about -85..85 span -1..1 of Map1's scale), or a
/// polar one (the north pole in the centre, the equator at 1).
/// </summary>
[RequireComponent(typeof(Camera))]
public class MapManager : MonoBehaviour
{
	public static MapManager ActiveMapManager;

	public bool Polar = false;

	public MapMove MapMove;

	private void Awake()
	{
		ActiveMapManager = this;
	}

	/// <summary>
	/// The position of a coordinate from the map's centre, in world units.
	/// </summary>
	public Vector3 CalculateRelativePosition(float Latitude, float Longitude)
	{
		Vector3 scale = this.MapMove.Map1.transform.lossyScale;
		if (this.Polar)
		{
			float r = (90f - Latitude) / 90f;
			float a = Longitude * Mathf.Deg2Rad;
			return new Vector3(r * Mathf.Sin(a) * scale.x, -r * Mathf.Cos(a) * scale.y, 0f);
		}
		float y = Mathf.Log(Mathf.Tan(Mathf.PI / 4f + Latitude * Mathf.Deg2Rad / 2f)) / Mathf.PI;
		return new Vector3(Longitude / 180f * scale.x, y * scale.y, 0f);
	}
}
