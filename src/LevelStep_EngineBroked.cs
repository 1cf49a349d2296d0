/*
 * A step that completes once the watched engine of the active aircraft is no longer in the Broken
 * state.
 */
using UnityEngine;

public class LevelStep_EngineBroked : LevelStep
{

    private int engineIndex;

    /// <summary>
    /// This constructor never sets engineIndex, so it keeps its default of 0 and the check watches
    /// engine 0.
    /// </summary>
    public LevelStep_EngineBroked(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool)
        : base( _message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool )
    {

    }


    public LevelStep_EngineBroked( int _engine )
        :base( null )
    {
        engineIndex = _engine;
    }


    public override bool isAccomplished()
    {
        return Level.ActiveLevel.ActiveAircraft.goEngineManager[ engineIndex ].CurrentEngineState != Engine.EngineState.Broken;
    }
}
