using UnityEngine;

/// <summary>
/// One recorded snapshot of the aircraft: state, controls, gear, flaps, damage shown and fuel
/// dumping. Position and EulerAngles come from the base frame.
/// </summary>
public class ObjectFrameAircraft : ObjectFrame
{
	public eAereoState StatoAereo;

	public float Potenza;
	public float Airbrake;

	public float AsseH;
	public float AsseV;

	public eGearState GearState;
	public bool GearBroken;

	public float Flaps;

	public float inversori;

	public float rudder;
	public bool brokenRudder;

	public Vector3 Velocity;

	public bool defuelLeft;
	public bool defuelRight;

	public bool OptionA;
	public bool OptionB;

	public float OptionAState;
	public float OptionBState;
}
