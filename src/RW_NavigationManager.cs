using UnityEngine;

/// <summary>
/// The navigation of the mission: follows the active aircraft against the ILS of the mission's
/// runway (a 3 degree glide path) and the mission point, and keeps NavigationState up to date.
/// </summary>
public class RW_NavigationManager : MonoBehaviour
{
	public static RW_NavigationManager instance;

	/// <summary>
	/// Slope of the glide path, in degrees.
	/// </summary>
	public const float GlideSlope = 3f;

	public float ilsRange = 25000f;
	public float localizerAngle = 10f;
	public float alignedHeadingTolerance = 30f;

	public RW_NavigationState NavigationState = new RW_NavigationState();

	internal RW_Airport airport;
	internal Transform ils;
	internal bool showFlyPath;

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

	private void Update()
	{
		if (ils == null || Level.ActiveLevel == null || Level.ActiveLevel.ActiveAircraft == null)
		{
			return;
		}
		Transform aircraft = Level.ActiveLevel.ActiveAircraft.transform;

		Vector3 toPoint = StateManager.ActiveStateManager.getMissionPoint() - aircraft.position;
		NavigationState.Heading = Mathf.Repeat(Mathf.Atan2(toPoint.x, toPoint.z) * Mathf.Rad2Deg, 360f);

		// The aircraft seen from the threshold: z runs along the landing direction, so the approach
		// is at negative z.
		Vector3 local = ils.InverseTransformPoint(aircraft.position);
		float distance = Mathf.Max(0f, -local.z);

		NavigationState.isInRange = local.z < 0f && distance < ilsRange;
		NavigationState.isAlignedForLanding = local.z < 0f
			&& Mathf.Abs(Mathf.Atan2(local.x, distance) * Mathf.Rad2Deg) < localizerAngle
			&& Mathf.Abs(Mathf.DeltaAngle(aircraft.eulerAngles.y, ils.eulerAngles.y)) < alignedHeadingTolerance;

		NavigationState.targetAltitude = distance * Mathf.Tan(GlideSlope * Mathf.Deg2Rad);
		NavigationState.targetSpeed = Mathf.Lerp(M.kts_ms(150f), M.kts_ms(250f), distance / ilsRange);
	}
}
