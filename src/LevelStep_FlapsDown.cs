/*
 * Flaps step done when Flaps is strictly above the minimum or, with onlyForTakeOff set, once the
 * aircraft is in INVOLO whatever the flaps.
 */
using UnityEngine;

public class LevelStep_FlapsDown : LevelStep
{
    private bool onlyForTakeOff;
    private float minimumFlapAperture;

    public LevelStep_FlapsDown(TextMessageEntity _message, float _minimumFlapAperture, bool _onlyForTakeOff, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool)
        : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
		onlyForTakeOff = _onlyForTakeOff;
        minimumFlapAperture = _minimumFlapAperture;
    }
	
    public override bool isAccomplished()
    {
        // Example: a minimum of 0.3 with flaps at 0.3 fails the first test, because the comparison
        // is strict.
        return Level.ActiveLevel.ActiveAircraft.Flaps > minimumFlapAperture || (onlyForTakeOff && Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO);
    }
}
