using UnityEngine;

/// <summary>
/// Passes when the aircraft has come to a stop on the ground at the runway of the airport given.
/// It reads only the aircraft, so a mission may poll it before it starts.
/// </summary>
public class LevelStep_ELLandingStopTutorial : LevelStep
{
	private string airportIdent;

	/// <summary>
	/// Speed under which the aircraft counts as stopped, m/s.
	/// </summary>
	private const float stopSpeed = 2f;

	public LevelStep_ELLandingStopTutorial(TextMessageEntity _message, string _airportIdent) : base(_message)
	{
		airportIdent = _airportIdent;
	}

	public LevelStep_ELLandingStopTutorial(TextMessageEntity _message, string _airportIdent, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
		airportIdent = _airportIdent;
	}

	public override bool isAccomplished()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		bool onGround = aircraft.Stato == eAereoState.ATERRA || aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR;
		return onGround && aircraft.Velocita < stopSpeed && (aircraft.AtterratoIn == airportIdent || isOnRunway(aircraft.transform.position));
	}

	/// <summary>
	/// Inside the zone over the airport's runway.
	/// </summary>
	private bool isOnRunway(Vector3 position)
	{
		GameObject airport = GameObject.Find(airportIdent);
		Transform zone = airport != null ? airport.transform.Find("over_runway") : null;
		if (zone == null)
		{
			return false;
		}
		Vector3 size = zone.GetComponent<BoxCollider>().size;
		Vector3 local = zone.InverseTransformPoint(position);
		return Mathf.Abs(local.x) <= size.x / 2f && Mathf.Abs(local.z) <= size.z / 2f;
	}
}
