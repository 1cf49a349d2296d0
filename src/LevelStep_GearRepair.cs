/*
 * A step that completes when the landing gear is no longer damaged. When tryingIsEnought is set,
 * reaching the UNLOCK gear state also completes it. One constructor also takes a tutorial control,
 * verb and solicit pool.
 */
using UnityEngine;

public class LevelStep_GearRepair : LevelStep
{

    private bool tryingIsEnought;

    public LevelStep_GearRepair(TextMessageEntity _message, bool _tryingIsEnought, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool)
        : base( _message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool )
    {
        tryingIsEnought = _tryingIsEnought;
    }

    public LevelStep_GearRepair(TextMessageEntity _message, bool _tryingIsEnought)
        : base( _message )
    {
        tryingIsEnought = _tryingIsEnought;
    }


    public override bool isAccomplished()
    {
        // Either branch alone is enough, so an undamaged gear completes the step whatever
        // tryingIsEnought holds.
        return ( tryingIsEnought && Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.UNLOCK )
            || ( !Level.ActiveLevel.ActiveAircraft.damageManager.gear.isCurrentyDamaged );
    }
}
