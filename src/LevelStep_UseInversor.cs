/*
 * A tutorial step that passes once speed is below the target and reverser input has been positive
 * for more than half a second in total. Init clears the timer and picks which control to highlight
 * from the current panel index. StopTutorial removes that highlight.
 */
using UnityEngine;

public class LevelStep_UseInversor : LevelStep
{
    private float targetSpeed;

    private SingleControlManager inversoriControl;

    private float inversorUsedTime;

	public LevelStep_UseInversor(TextMessageEntity _message, float _speed) : base(_message)
    {
        targetSpeed = _speed;	
    }

    public override bool isAccomplished()
    {
        if (InputManager.ActiveInputManager.Inversori > 0f)
        {
            // The timer is never cleared while the step runs, so short presses add up toward the
            // half-second.
            inversorUsedTime += Time.deltaTime;
        }
        // Both conditions must hold in the same call. With a target of 346, a speed of 340 still
        // fails until more than 0.5 s of reverser input has built up.
        return StateManager.ActiveStateManager.Speed < targetSpeed && inversorUsedTime > 0.5f;
    }

    public override void Init()
    {
        inversorUsedTime = 0f;

        int currentPanelIndex = Level.ActiveLevel.CurrentPanelIndex;

        // Panels 0, 1, 2, 4 and 5 each map to a control name. On any other panel no lookup
        // happens, and if the field is still null the highlight is skipped.
        if (currentPanelIndex == 0)
        {
            inversoriControl = Manager.instance.getControl("0_Throttle");
        }
        else if (currentPanelIndex == 1)
        {
            inversoriControl = Manager.instance.getControl("1_Engine1");
        }
        else if (currentPanelIndex == 2)
        {
            inversoriControl = Manager.instance.getControl("2_Throttle");
        }
        else if (currentPanelIndex == 4)
        {
            inversoriControl = Manager.instance.getControl("4_Throttle");
        }
        else if (currentPanelIndex == 5)
        {
            inversoriControl = Manager.instance.getControl("5_Throttle");
        }

        if (inversoriControl != null)
        {
            inversoriControl.Evidence("down");
        }
    }

    /// <summary>
    /// This removes the "down" highlight that Init placed on the chosen control.
    /// </summary>
    protected override void StopTutorial()
    {
        if (inversoriControl != null)
        {
            inversoriControl.StopEvidence();
        }
    }
}
