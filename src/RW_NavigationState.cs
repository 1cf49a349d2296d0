/// <summary>
/// What the navigation tells the pilot now: the heading to the mission point and, on the approach
/// to the mission's runway, the glide-path altitude (m) and speed (m/s) for this distance.
/// </summary>
public class RW_NavigationState
{
	public float Heading;
	public float targetAltitude;
	public float targetSpeed;
	/// <summary>
	/// Before the runway threshold, inside the localizer and headed along the runway.
	/// </summary>
	public bool isAlignedForLanding;
	/// <summary>
	/// Close enough to the threshold to receive its ILS.
	/// </summary>
	public bool isInRange;
}
