/*
 * Step done once the input manager's Potenza reaches or exceeds the target. The control name, verb
 * and hint pool go straight to the base.
 */
using UnityEngine;

public class LevelStep_ELThrottleUp : LevelStep
{
	private float PotenzaTarget;
	
	public LevelStep_ELThrottleUp(TextMessageEntity me, float _PotenzaTarget, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicit) : base(me, _tutorialControlName, _tutorialVerb, _solicit)
	{
		PotenzaTarget = _PotenzaTarget;
	}
	
	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Potenza >= PotenzaTarget;
	}
}
