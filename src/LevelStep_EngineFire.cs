/*
 * A step that completes when the fire is out, on either one engine or every engine when the index
 * is -1. It also supplies its own pool of three localized solicit messages.
 */
using UnityEngine;

public class LevelStep_EngineFire : LevelStep
{

    private int engineIndex;

    public LevelStep_EngineFire(TextMessageEntity _message, int _engineIndex)
        : base( _message )
    {
        engineIndex = _engineIndex;
        this.solicitMessagesPool = new TextMessagePool(5,
         TextMessageEntity.CreateLocalized("msg_mss_fire_fireoff_sola"),
         TextMessageEntity.CreateLocalized("msg_mss_fire_fireoff_solb"),
         TextMessageEntity.CreateLocalized("msg_mss_fire_fireoff_solc")
       );
    }

    public override bool isAccomplished()
    {
        // An index of -1 means all engines, and the step completes only if no engine is in the
        // Fired state.
        if (engineIndex == -1)
        {
            bool accomplished = true;
            // The loop visits every engine without stopping early; any one Fired engine leaves the
            // result false.
            for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; ++i)
            {
                if (Level.ActiveLevel.ActiveAircraft.goEngineManager[i].CurrentEngineState == Engine.EngineState.Fired)
                {
                    accomplished = false;
                }
            }
            return accomplished;
        }
        else
        {
            return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].CurrentEngineState != Engine.EngineState.Fired;
        }
    }
}
