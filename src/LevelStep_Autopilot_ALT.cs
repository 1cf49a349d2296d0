/*
 * A tutorial step that passes once the altitude autopilot is on and a target condition has held
 * long enough. The time is built up by adding Time.deltaTime on every isAccomplished call, so the
 * step relies on being polled once per frame. Init clears the timer before each run.
 */
using UnityEngine;

public class LevelStep_Autopilot_ALT : LevelStep
{
	private float altCorrectFor;

	private float targetAlt;
	private bool needRaise;//otherwise need lower

	public LevelStep_Autopilot_ALT(TextMessageEntity _message, float _targetAlt, bool _needRaise, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
    {
        targetAlt = _targetAlt;
		needRaise = _needRaise;
    }

    public override void Init()
    {
        base.Init();

        altCorrectFor = 0f;

    }

    public override bool isAccomplished()
    {
        if (InputManager.ActiveInputManager.isAutoPilot_ALT_On)
        {
			// Both checks add to the same timer. In a frame where the dialled target and the
			// actual altitude both match, the time is added twice.
			if(!needRaise)
			{
				// The dialled target only counts when it is within 0.01 of targetAlt. More than
				// one second of matching completes the step.
				if(Mathf.Abs(targetAlt - Level.ActiveLevel.ActiveAircraft.AutoPilot.altTarget) < 0.01f)
				{
					altCorrectFor += Time.deltaTime;
				}
				if (altCorrectFor > 1f)
				{
                    return true;
				}
			}
			
            // Otherwise, the actual altitude must stay within 3 of targetAlt for more than two
            // seconds. For example, with 1524 that means 1521 to 1527.
            float altDifference = Mathf.Abs(StateManager.ActiveStateManager.Altitude - targetAlt);
            if (altDifference < 3f)
            {
                altCorrectFor += Time.deltaTime;
                if (altCorrectFor > 2f)
                {
                    return true;
                }

            }

        }
        else
        {
            // The timer resets only when ALT is off. Leaving the tolerance band only pauses it.
            altCorrectFor = 0f;
        }
        
        
        return false;
    }
}
