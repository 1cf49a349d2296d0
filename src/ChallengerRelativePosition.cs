/// <summary>
/// The aircraft's start point around the mission's runway reference, as the catalogue in
/// MissionSummary gives it; the level places the aircraft from these values.
/// </summary>
public class ChallengerRelativePosition
{
	/// <summary>
	/// True when the start point is placed relative to the runway reference (in flight, at angle
	/// and range from it).
	/// </summary>
	public bool isRelational;
	/// <summary>
	/// Degrees.
	/// </summary>
	public float angle;
	/// <summary>
	/// Metres.
	/// </summary>
	public float range;
	/// <summary>
	/// Degrees of the heading to follow from the start point.
	/// </summary>
	public float angle_DeltaToFollow;
	/// <summary>
	/// Metres of height difference.
	/// </summary>
	public float range_heightDiff;

	public ChallengerRelativePosition(bool isRelational, float angle, float range, float angle_DeltaToFollow, float range_heightDiff)
	{
		this.isRelational = isRelational;
		this.angle = angle;
		this.range = range;
		this.angle_DeltaToFollow = angle_DeltaToFollow;
		this.range_heightDiff = range_heightDiff;
	}
}
