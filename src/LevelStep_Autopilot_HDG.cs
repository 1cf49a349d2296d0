/*
 * A tutorial step that passes once the heading autopilot is on, a mission target is selected, and
 * the aircraft yaw stays within one degree of the navigation heading for more than a second. The
 * time is built up by adding Time.deltaTime on every call.
 */
using UnityEngine;

public class LevelStep_Autopilot_HDG : LevelStep
{
	private float timeCorrectHeading;

    public LevelStep_Autopilot_HDG(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
    {
    }

    public override void Init()
    {
        base.Init();

        timeCorrectHeading = 0f;

    }

    public override bool isAccomplished()
    {
		if (InputManager.ActiveInputManager.isAutoPilot_HDG_On && StateManager.ActiveStateManager.missionTargetSelected)
        {
            // DeltaAngle handles the wrap at 360 degrees. A yaw of 359 against a heading of 1
            // gives 2, not 358.
            float headingDifference = Mathf.Abs(Mathf.DeltaAngle(StateManager.ActiveStateManager.AircraftEulerAngles.y, RW_NavigationManager.instance.NavigationState.Heading));
            Debug.Log("Diff Angle:" + headingDifference);
            if (headingDifference <= 1f)
            {
                timeCorrectHeading  += Time.deltaTime;
                // Leaving the one-degree window does not clear the timer, so separate spells
                // inside it add up.
                if(timeCorrectHeading > 1f)
                {
                    return true;
                }
                
            }

        }
        else
        {
            // The timer resets only when HDG is off or there is no mission target.
            timeCorrectHeading = 0f;
        }


        return false;
    }
}
