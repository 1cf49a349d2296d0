/*
 * Completes only while none of the four engines m1 to m4 reports Started, so it waits until every
 * engine is off or not yet started.
 */
using UnityEngine;

public class LevelStep_EnginesNoStart : LevelStep
{

    private TextMessagePool noPower;


    public LevelStep_EnginesNoStart(TextMessageEntity _message) : base(_message) { }



    public override bool isAccomplished()
    {
        bool anyStarted = Level.ActiveLevel.ActiveAircraft.goEngineManager[EngineType.m1].CurrentEngineState == Engine.EngineState.Started ||
                    Level.ActiveLevel.ActiveAircraft.goEngineManager[EngineType.m2].CurrentEngineState == Engine.EngineState.Started ||
                    Level.ActiveLevel.ActiveAircraft.goEngineManager[EngineType.m3].CurrentEngineState == Engine.EngineState.Started ||
                    Level.ActiveLevel.ActiveAircraft.goEngineManager[EngineType.m4].CurrentEngineState == Engine.EngineState.Started;


        // A single started engine keeps the step pending until the next check.
        return !anyStarted;
    }
}
