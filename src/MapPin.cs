/*
 * Data record for one map marker built on an inherited latitude and longitude coordinate; the
 * constructor fills most fields, while Position and PinGameObject keep their defaults.
 */
using UnityEngine;

public class MapPin : RW_Coordinate
{
	public static string CITY_ID_PREFIX = "CITY__";

	public string Id = string.Empty;
	public enum ForceType {None, DontMatchColliding, ShowAlways, ForceHide}
	
	public float Angle = 0;
	public float ZoomFrom = 0;
	public float ZoomTo = 0;	
	public string Title = string.Empty;
	public string Description = string.Empty;
	public string ResourceName = string.Empty;	
	public int Level = 0;	
	public Vector3 Position = Vector3.zero;
	public float AreaSize = 0;
	public ForceType Force = ForceType.None;
	public int Count = 0;	
	public GameObject PinGameObject = null;
	public RW_Waypoint Waypoint = null;
	
	/// <summary>
	/// Copies each argument into the matching field or inherited coordinate, and sets AreaSize to 0
	/// whatever value it held.
	/// </summary>
	public MapPin(string Id, float Latitude, float Longitude, float Angle, float ZoomFrom, float ZoomTo, string Title, string Description, string ResourceName, int Level, ForceType Force, int Count, RW_Waypoint Waypoint)
	{
		this.Id = Id;
		this.Latitude = Latitude;
		this.Longitude = Longitude;	
		this.Angle = Angle;
		this.ZoomFrom = ZoomFrom;
		this.ZoomTo = ZoomTo;
		this.Title = Title;
		this.Description = Description;
		this.ResourceName = ResourceName;
		this.Level = Level;	
		this.Force = Force;		
		this.Count = Count;
		
		this.AreaSize = 0;
		
		this.Waypoint = Waypoint;
	}
	
	public override string ToString ()
	{
		// The format slots are out of order, so Id prints first, as in "[MapPin:X
		// Coordinate=...]".
		return string.Format("[MapPin:{1} Coordinate={0}]", Coordinate, Id);
	}
}
