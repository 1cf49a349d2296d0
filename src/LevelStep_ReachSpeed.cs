/*
 * A tutorial step that passes while the current speed is strictly above the target. Speed is
 * re-read on every call, so the result can go back to false, and callers can use that to detect a
 * drop. The second constructor adds a tutorial highlight and a pool of prompt messages.
 */
using UnityEngine;

public class LevelStep_ReachSpeed : LevelStep
{
    private float targetSpeed;

    public LevelStep_ReachSpeed(TextMessageEntity _message, float _speed) : base(_message)
    {
        targetSpeed = _speed;	
    }

    public LevelStep_ReachSpeed(TextMessageEntity _message, float _speed, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        targetSpeed = _speed;
    }

    public override bool isAccomplished()
    {
        return StateManager.ActiveStateManager.Speed > targetSpeed;
    }
}
