/*
 * Mission steps. FastBreak starts timing once Inversori and Airbrake are both above zero, then
 * requires under 300 knots and more than 3000 ft of climb within 13 s. DamageEngineAtAlt fires the
 * sx and dx engines once altitude drops below a set value. ReachZone completes when the aircraft
 * is almost stopped inside a StopZoneDetector zone with the given tag.
 */
using System;
using UnityEngine;

public class LevelStep_FastBreak : LevelStep
{

    float startAlt;
    /// <summary>
    /// Zero means braking has not started yet; otherwise it holds the Time.time of the start.
    /// </summary>
    float startBreak;


    public LevelStep_FastBreak(TextMessageEntity _message) : base(_message) { }



    public override void Init()
    {
        base.Init();

        // Resetting here makes the player apply the brake again each time the step is re-entered
        // after a restart.
        startBreak = 0;
    }

    public override bool isAccomplished()
    {
        if(startBreak == 0)
        {
            if (InputManager.ActiveInputManager.Inversori > 0 && InputManager.ActiveInputManager.Airbrake > 0)
            {
                startAlt = StateManager.ActiveStateManager.AircraftPosition.y;
                startBreak = Time.time;
                Debug.Log("START!:" + StateManager.ActiveStateManager.Speed);
            }
        }
        else
        {
            Debug.LogFormat("CHECK! {0:0} {1:0} {2:0}", Time.time - startBreak, StateManager.ActiveStateManager.Speed / M.kts_ms(1f), (StateManager.ActiveStateManager.AircraftPosition.y - startAlt) / M.Ft_m(1f));

            // Example: braking starts at t=100; at t=110 with 280 knots and 3200 ft gained, the
            // step succeeds. From t=113 onward it can no longer succeed.
            if (Time.time - startBreak < 13 && StateManager.ActiveStateManager.Speed < M.kts_ms(300) && (StateManager.ActiveStateManager.AircraftPosition.y - startAlt) > M.Ft_m(3000))
            {
                return true;
            }

        }
        return false;
    }

}


public class LevelStep_DamageEngineAtAlt : LevelStep
{

    float alt;


    public LevelStep_DamageEngineAtAlt(TextMessageEntity me, float _alt) : base(me)
    {
        alt = _alt;
    }


    public override bool isAccomplished()
    {

        // The engines are fired on the same call that completes the step, so each engine gets
        // FireEngine(0.15f) once.
        if (StateManager.ActiveStateManager.Altitude < alt)
        {
            Level.ActiveLevel.ActiveAircraft.goEngineManager[EngineType.sx].FireEngine(0.15f);
            Level.ActiveLevel.ActiveAircraft.goEngineManager[EngineType.dx].FireEngine(0.15f);
            return true;
        }

        return false;
    }
}


public class LevelStep_ReachZone : LevelStep
{

    string targetZone;


    public LevelStep_ReachZone(TextMessageEntity _message, string _targetZone, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        targetZone = _targetZone;
    }


    public override bool isAccomplished()
    {
        // All three conditions must hold together.
        return StateManager.ActiveStateManager.Speed < 0.1f && StopZoneDetector.aircraftIsInside && StopZoneDetector.currentZoneTag.Equals(targetZone);
    }
}
