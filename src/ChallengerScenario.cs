/// <summary>
/// Where a mission starts: the airport, which end of its runway is used, and the aircraft's start
/// position relative to it.
/// </summary>
public class ChallengerScenario
{
	public string airportIdent;
	/// <summary>
	/// True to use the runway in the opposite direction of the airport's orientation.
	/// </summary>
	public bool reverse;
	public ChallengerRelativePosition startFling;

	public ChallengerScenario(string airportIdent, bool reverse, ChallengerRelativePosition startFling)
	{
		this.airportIdent = airportIdent;
		this.reverse = reverse;
		this.startFling = startFling;
	}
}
