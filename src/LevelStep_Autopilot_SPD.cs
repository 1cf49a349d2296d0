/*
 * A tutorial step that passes once the speed autopilot is on and a speed condition has held long
 * enough. The time is built up by adding Time.deltaTime on every call. Init clears the timer
 * before each run.
 */
using UnityEngine;

public class LevelStep_Autopilot_SPD : LevelStep
{
	private float speedCorrectFor;

	private float targetSpeed;
	private bool needRaise;//otherwise need lour
	public LevelStep_Autopilot_SPD(TextMessageEntity _message, float _targetSpeed, bool _needRaise, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
    {
        targetSpeed = _targetSpeed;
		needRaise = _needRaise;
    }

    public override void Init()
    {
        base.Init();

        speedCorrectFor = 0f;

    }

    public override bool isAccomplished()
    {
        if (InputManager.ActiveInputManager.isAutoPilot_SPD_On)
        {
			// Both checks share one timer. A frame where both match adds its time twice.
			if(!needRaise)
			{
				// The dialled speed target counts only within 0.01 of targetSpeed. More than one
				// second of matching completes the step.
				if(Mathf.Abs(targetSpeed - Level.ActiveLevel.ActiveAircraft.AutoPilot.spdTarget) < 0.01f)
				{
					speedCorrectFor += Time.deltaTime;
				}
				if (speedCorrectFor > 1f)
				{
                    return true;
				}
			}
			
            // Otherwise, the actual speed must stay within 3 of targetSpeed for more than three
            // seconds. For example, with 462.9996 that means about 460 to 466.
            float speedDifference = Mathf.Abs(StateManager.ActiveStateManager.Speed - targetSpeed);
            if (speedDifference < 3f)
            {
                speedCorrectFor += Time.deltaTime;
                if (speedCorrectFor > 3f)
                {
                    return true;
                }

            }

        }
        else
        {
            // The timer resets only when SPD is off. Drifting out of the band only pauses it.
            speedCorrectFor = 0f;
        }
        
        
        return false;
    }
}
