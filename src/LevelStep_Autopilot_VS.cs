/*
 * A tutorial step with two modes, chosen by needRaise. Both modes require the vertical-speed
 * autopilot to be on. With needRaise false, it times how long the dialled VS target has matched
 * targetVS and passes after one second. With needRaise true, it passes on the first frame the
 * altitude is past targetAlt: above it when forTakeoff is set, below it otherwise. One constructor
 * adds a tutorial control highlight and the other does not.
 */
using UnityEngine;

public class LevelStep_Autopilot_VS : LevelStep
{
	private float targetAlt;
	private float targetVS;
	private bool forTakeoff;
	private bool needRaise;
	
	private float setCorrectFor;

	public LevelStep_Autopilot_VS(TextMessageEntity _message, float _targetAlt, float _targetVS, bool _needRaise, bool _forTakeoff, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
    {
        targetAlt = _targetAlt;
		// targetVS is read only in the dialled-target mode, and targetAlt and forTakeoff only in
		// the altitude mode.
		forTakeoff = _forTakeoff;
		needRaise = _needRaise;
		targetVS = _targetVS;
	}

    /// <summary>
    /// This overload passes no tutorial control name or verb to the base.
    /// </summary>
    public LevelStep_Autopilot_VS(TextMessageEntity _message, float _targetAlt, float _targetVS, bool _needRaise, bool _forTakeoff) : base(_message)
    {
        targetAlt = _targetAlt;
		forTakeoff = _forTakeoff;
		needRaise = _needRaise;
		targetVS = _targetVS;
	}

    public override void Init()
    {
        base.Init();

       setCorrectFor = 0f;

    }

    public override bool isAccomplished()
    {
        if (InputManager.ActiveInputManager.isAutoPilot_VS_On)
        {
			if(!needRaise)// is a quota/stop, compare to the autopilot VS value
			{
				Debug.Log("targetVS CHECK:"+ Level.ActiveLevel.ActiveAircraft.AutoPilot.vsTarget + " / " + targetVS);
				// The 0.01 tolerance allows for float rounding in the dialled value. A mismatch
				// pauses the timer rather than resetting it.
				if(Mathf.Abs(Level.ActiveLevel.ActiveAircraft.AutoPilot.vsTarget - targetVS) < 0.01f)
				{
					setCorrectFor += Time.deltaTime;
                    Debug.Log("setCorrectFor:"+setCorrectFor+" - deltaTime:"+Time.deltaTime);
				}else{
					Debug.Log("NO EQUAL! "+ (Level.ActiveLevel.ActiveAircraft.AutoPilot.vsTarget - targetVS));
				}
				
				if (setCorrectFor > 1f)
				{
                    return true;
				}
			}
			else
			{

				// The altitude mode uses no timer. With a target of 2286 and forTakeoff set, the
				// first frame above 2286 passes.
				if (forTakeoff)
				{
					if (StateManager.ActiveStateManager.Altitude > targetAlt)
					{
						return true;
					}
				}
				else
				{
                    if (StateManager.ActiveStateManager.Altitude < targetAlt)
                    {
						return true;
					}
				}
			}
			
        }else{
			// Switching VS off clears the timer, which only the dialled-target mode uses.
			setCorrectFor = 0f;
		}
        
        
        return false;
    }
}
