/*
 * Tutorial step that is accomplished only once a mission target is selected and navigation reports
 * the aircraft aligned for landing.
 */
using UnityEngine;

public class LevelStep_ELAlignForLanding : LevelStep
{
	public LevelStep_ELAlignForLanding (
		TextMessageEntity _message, 
		string _tutorialControlName, 
		string _tutorialVerb, 
		TextMessagePool _solicit)
		: base(_message, _tutorialControlName, _tutorialVerb, _solicit)
	{
	}

	public override bool isAccomplished ()
	{
		return StateManager.ActiveStateManager.missionTargetSelected && RW_NavigationManager.instance.NavigationState.isAlignedForLanding;
	}
}
