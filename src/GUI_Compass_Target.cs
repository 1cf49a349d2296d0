using UnityEngine;

/// <summary>
/// The compass needle of the mission point. Its checks tell whether the aircraft heads to the
/// point, or away from it.
/// </summary>
public class GUI_Compass_Target : MonoBehaviour
{
	/// <summary>
	/// Degrees off the course that still count as on it.
	/// </summary>
	const float headingTolerance = 20f;

	public static bool hasCorrectHeading()
	{
		return headingError(0f) <= headingTolerance;
	}

	public static bool hasCorrectHeadingToEscape()
	{
		return headingError(180f) <= headingTolerance;
	}

	private static float headingError(float offset)
	{
		if (RW_NavigationManager.instance == null || StateManager.ActiveStateManager == null)
		{
			return 0f;
		}
		float course = RW_NavigationManager.instance.NavigationState.Heading + offset;
		return Mathf.Abs(Mathf.DeltaAngle(StateManager.ActiveStateManager.AircraftEulerAngles.y, course));
	}
}
