/*
 * A tutorial step that passes when one chosen autopilot mode's on/off flag in InputManager equals
 * the requested state. The same class can therefore check both switching a mode on and switching
 * it off.
 */
using UnityEngine;

public class LevelStep_Autopilot : LevelStep
{
	public enum AutoPilot
	{
		SPD,
		HDG,
		ALT,
		VS
	};

	private AutoPilot type;
	private bool targetState;

	public LevelStep_Autopilot(TextMessageEntity _message,AutoPilot _type,  bool _targetState, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
    {
       type = _type;
		targetState = _targetState;
        
    }

    public override bool isAccomplished()
    {
		
		// Each enum value reads its own InputManager flag, and the result is re-read on every
		// call.
		if(type == AutoPilot.SPD)
		{
			return InputManager.ActiveInputManager.isAutoPilot_SPD_On == targetState;
		}else if(type == AutoPilot.ALT)
		{
			return InputManager.ActiveInputManager.isAutoPilot_ALT_On == targetState;
		}else if(type == AutoPilot.HDG)
		{
			return InputManager.ActiveInputManager.isAutoPilot_HDG_On == targetState;
		}else if(type == AutoPilot.VS)
		{
			return InputManager.ActiveInputManager.isAutoPilot_VS_On == targetState;
		}
		
        // An enum value matched by none of the branches never passes.
        return false;
    }
}
