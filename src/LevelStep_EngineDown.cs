/*
 * A step that completes once the power requested for one engine is at or below a given value.
 */
using UnityEngine;


public class LevelStep_EngineDown : LevelStep
{

    private int engineIndex;
    private float enginePower;


    public LevelStep_EngineDown( TextMessageEntity _message, int _engineIndex, float _power, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool )
        : base( _message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool )
    {
        engineIndex = _engineIndex;
        enginePower = _power;
    }


    public override bool isAccomplished()
    {
        // Equality counts, so with a limit of 0.2 a request of exactly 0.2 completes the step.
        return InputManager.ActiveInputManager.getEngineRequestPower(engineIndex ) <= enginePower;
    }
}
