/*
 * A defuel step that completes once the chosen tank's fuel ratio drops below a target level. Its
 * tutorial highlights the left or right defuel action on the fuel panel. That highlight is stopped
 * the first time the player is seen defueling that tank.
 */
using UnityEngine;

public class LevelStep_Defuel : LevelStep
{
    FuelManager.TankPosition tankPosition;
    float targetLevel;

    /// <summary>
    /// Set once the highlight is stopped, so StopTutorial runs at most once.
    /// </summary>
    bool tutorialStopped = false;

    public LevelStep_Defuel( TextMessageEntity _message, FuelManager.TankPosition _tankPosition, float level )
        : base( _message )
    {
        tankPosition = _tankPosition;
        targetLevel = level;
        tutorialControlName = "4_FuelPanel";
        tutorialVerb = (tankPosition == FuelManager.TankPosition.Left ? "click_defuelLeft" : "click_defuelRight");
    }

    public override bool isAccomplished()
    {
        // stop tutorial verb as soon as user start defuel
        if (!tutorialStopped &&
            ((tankPosition == FuelManager.TankPosition.Left && InputManager.ActiveInputManager.isDefuelingLeft) ||
            (tankPosition == FuelManager.TankPosition.Right && InputManager.ActiveInputManager.isDefuelingRight))
            )
        {
            StopTutorial();

            tutorialStopped = true;
        }

        // The comparison is strict, so with a target of 0.5 a ratio of exactly 0.5 does not
        // complete the step.
        return Level.ActiveLevel.ActiveAircraft.fuelManager.getTankRatio( tankPosition ) < targetLevel;
    }
}
