using System;

/// <summary>
/// The damage state of an aircraft: a Damage per system, icing, and the gear leg a gear damage
/// concerns. A mission can build one before the aircraft exists and hand it over.
/// </summary>
public class DamagesManager
{
	public enum GearInvolved
	{
		Front,
		Left,
		Right,
		Center
	}

	[Flags]
	public enum DamageMask
	{
		SpeedSensor = 1,
		AltitudeSensor = 2,
		ASM = 4,
		LeftTank = 8,
		RightTank = 16
	}

	// Sensors: a damaged one switches off the autopilot modes that read it.
	public Damage altitudeSensor = new Damage();
	public Damage speedSensor = new Damage();

	// Controls: ailerons to one side, every surface, the rudder forced over.
	public Damage turn = new Damage();
	public Damage control = new Damage();
	public Damage rudder = new Damage();

	// Stabilization (ASM), wheel brakes, gear leg, spoilers, a deflated tyre.
	public Damage asm = new Damage();
	public Damage brake = new Damage();
	public Damage gear = new Damage();
	public Damage airBrake = new Damage();
	public Damage wheelDeflated = new Damage();

	// Leaking tanks.
	public Damage leftTank = new Damage();
	public Damage rightTank = new Damage();

	/// <summary>
	/// Ice on the wings: lower power and stall margin, weak brakes, unless anti-ice is on.
	/// </summary>
	public bool IceCondition = false;

	public GearInvolved gearInvolved = GearInvolved.Front;
}
