/// <summary>
/// Autopilot modes of an aircraft and their targets: heading (degrees), altitude (metres),
/// vertical speed (m/s) and speed (m/s). The aircraft flies them in FixedUpdate.
/// </summary>
public class AutoPilot
{
	public bool hdgOn;
	public float hdgTarget;

	public bool altOn;
	public float altTarget;

	public bool vsOn;
	public float vsTarget;

	public bool spdOn;
	public float spdTarget;

	/// <summary>
	/// A mode that moves the stick is on, so the aircraft is steered through the axes as with keys.
	/// </summary>
	public bool hasControl
	{
		get { return hdgOn || altOn || vsOn; }
	}
}
