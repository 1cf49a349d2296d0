/*
 * Tutorial step on the "0_Throttle" control with the verb "down", done once the input's Potenza is
 * at or below the target.
 */
using UnityEngine;

public class LevelStep_ELThrottleDown : LevelStep
{
	public LevelStep_ELThrottleDown (TextMessageEntity me, float _PotenzaTarget, TextMessagePool _solicit)
		: base(me, "0_Throttle", "down", _solicit)
	{
		PotenzaTarget = _PotenzaTarget;
	}
	//
	// Loal members
	private float PotenzaTarget;
	//
	// LevelStep methods
	//
	public override bool isAccomplished ()
	{
		return InputManager.ActiveInputManager.Potenza <= PotenzaTarget;
	}
}
