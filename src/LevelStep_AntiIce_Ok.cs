/*
 * A level step that counts as accomplished exactly when the active level's active aircraft reports
 * AntiIceOn as true.
 */
using UnityEngine;

public class LevelStep_AntiIce_Ok : LevelStep
{
    public LevelStep_AntiIce_Ok( TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool ) : base( _message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool ) {

    }

    public override bool isAccomplished() {
        return Level.ActiveLevel.ActiveAircraft.AntiIceOn;
    }

}
