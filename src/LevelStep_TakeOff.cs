/*
 * Take-off step that passes when the aircraft is in INVOLO, moving faster than 10, above
 * minAltitude, and has flown more than Distance. Init resets distanceFlied to zero before base
 * Init, so the distance counts from the start of the step.
 */
using UnityEngine;

public class LevelStep_TakeOff : LevelStep
{
	public float Distance;
	public float minAltitude;
	
	public LevelStep_TakeOff(TextMessageEntity _message, float _distance) : base(_message, null, null)
	{
		Distance = _distance;
		// Only this constructor defaults minAltitude to 200, and it passes null control and verb
		// to the base.
		minAltitude = 200;
	}
	
	public LevelStep_TakeOff(TextMessageEntity _message, float _distance, float _minAltitude) : base(_message)
	{
		Distance = _distance;
		minAltitude = _minAltitude;
	}
	
	public LevelStep_TakeOff(TextMessageEntity _message, float _distance, float _minAltitude, string _tutorialControl, string _tutorialVerb) : base(_message, _tutorialControl, _tutorialVerb)
	{
		Distance = _distance;
		minAltitude = _minAltitude;
	}
	
	public LevelStep_TakeOff(TextMessageEntity _message, float _distance, float _minAltitude, string _tutorialControl, string _tutorialVerb, TextMessagePool p) : base(_message, _tutorialControl, _tutorialVerb, p)
	{
		Distance = _distance;
		minAltitude = _minAltitude;
	}

	public override void Init()
	{
		StateManager.ActiveStateManager.distanceFlied = 0;
		base.Init();
	}
	
	public override bool isAccomplished ()
	{
		// All four conditions must hold at once. For example, a Distance of 500 needs
		// distanceFlied above 500, not equal to it.
		return Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO && Level.ActiveLevel.ActiveAircraft.Velocita>10 && StateManager.ActiveStateManager.Altitude>minAltitude && StateManager.ActiveStateManager.distanceFlied>Distance;
	}	
}
