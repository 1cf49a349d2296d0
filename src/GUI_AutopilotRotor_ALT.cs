using UnityEngine;

/// <summary>
/// The altitude knob of the autopilot panel: the altitude it selects, in feet, goes up to
/// maxValue, and the aircraft's target is held within it.
/// </summary>
public class GUI_AutopilotRotor_ALT : MonoBehaviour
{
	public float maxValue = 40000f;

	private void Update()
	{
		AutoPilot autoPilot = Level.ActiveLevel.ActiveAircraft.AutoPilot;
		autoPilot.altTarget = Mathf.Clamp(autoPilot.altTarget, 0f, M.Ft_m(maxValue));
	}
}
