/*
 * Shows the distance flown as the challenge value and ends the game if the player stays too high
 * or over the sea. Entering such a position turns the value red and starts a grace timer.
 */
using UnityEngine;

public class ChallengerController_LowFly : ChallengerController
{
    bool invalidFly = false;
    float invalidFlyStartTime;

    public ChallengerController_LowFly()
    {
    }

    bool IsInInvalidPosition ()
    {
        return StateManager.ActiveStateManager.Altitude > 91.44f || StateManager.ActiveStateManager.IsOverSea;
    }

    public override void Update()
    {
        finalValue = StateManager.ActiveStateManager.distanceFlied;
        formatValue(finalValue, guiChallenger.currentValue);

        if (IsInInvalidPosition () && !invalidFly)
        {
            invalidFly = true;
            invalidFlyStartTime = Time.time;
            guiChallenger.currentValue.color = Color.red;
        }

        // Fails only after more than 4 seconds of invalid flight and more than 8 seconds since
        // startTime. For example, with startTime 0, a breach at 2 s fails just after 8 s.
        if (invalidFly && Time.time - invalidFlyStartTime > 4 && Time.time - startTime > 8) 
        {
            // The message follows altitude; otherwise the cause is the sea.
            if (StateManager.ActiveStateManager.Altitude > 91.44f) {
				Level.ActiveLevel.GameOver (Localization.Get("challenge_failfor_toohigh"));
            }
            else
            {
				Level.ActiveLevel.GameOver (Localization.Get("challenge_failfor_oversea"));
            }
        }

        // Leaving the invalid position clears the flag, so a later breach restarts the grace
        // timer.
        if (invalidFly && !IsInInvalidPosition ())
        {
            invalidFly = false;
            guiChallenger.currentValue.color = Color.white;
        }

        // At zero residual time the challenge completes and base.Update is skipped.
        if (getResidualTime() == 0)
        {
            isCompleted = true;
        } else
        {
            base.Update();
        }
    }
}
