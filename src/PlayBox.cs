using UnityEngine;

/// <summary>
/// What the player chose to fly, kept in Master.currentPlayBox while the level runs: a campaign
/// mission or a Land Now flight, its title and id for the result screens and analytics, and its
/// weather.
/// </summary>
public class PlayBox
{
	public bool isMission;
	public bool isChallenge;
	public bool isFastLand;
	public bool isFlightSimulator;

	/// <summary>
	/// The id the results are logged and saved under (a mission's missionId, e.g. "0305").
	/// </summary>
	public string PlayID = string.Empty;
	public string Title = string.Empty;

	/// <summary>
	/// The Land Now level index.
	/// </summary>
	public int level;
	public int subLevel;

	public MissionSummary mission;
	public FastLand fastland;
	public RW_Weather weather;

	/// <summary>
	/// The box of a campaign mission: its id, its localized title and its catalogue weather.
	/// </summary>
	public static PlayBox GetMission(MissionSummary mission)
	{
		PlayBox box = new PlayBox();
		box.isMission = true;
		box.mission = mission;
		box.PlayID = mission.missionId;
		box.Title = mission.missionDescription;
		box.weather = mission.weatherCondition;
		return box;
	}

	/// <summary>
	/// The box of a Land Now flight at the selected level (a negative index counts as 0), at
	/// Master.CurrentAirport. Its title is that airport's name (the ident when the airport is
	/// unknown) and its weather comes from the weather settings ("weathertime", "weatherclouds",
	/// "weatherfog", "weatherwind").
	/// </summary>
	public static PlayBox GetFastLand(int index)
	{
		PlayBox box = new PlayBox();
		box.isFastLand = true;
		box.level = Mathf.Max(0, index);
		box.fastland = new FastLand();

		string airportIdent = Master.CurrentAirport;
		RW_Airport airport = RW_Main.getAirport(airportIdent);
		box.Title = airport != null ? airport.Name : airportIdent;
		box.weather = getSettingsWeather(airportIdent);
		return box;
	}

	/// <summary>
	/// Night starts the flight at 22:00, anything else at 12:00. Cloud density 0..1 picks the
	/// cover (0 none, then few, scattered, broken, overcast by quarters); fog of 0.5 or more makes
	/// it foggy; wind 0..1 is 0..30 knots. The cloud base is 3000 ft as in the missions.
	/// </summary>
	private static RW_Weather getSettingsWeather(string airportIdent)
	{
		float hour = PlayerPrefs.GetString("weathertime", "day") == "night" ? 22f : 12f;
		float clouds = PlayerPrefs.GetFloat("weatherclouds", 0f);
		float fog = PlayerPrefs.GetFloat("weatherfog", 0f);
		float wind = PlayerPrefs.GetFloat("weatherwind", 0f);

		RW_CloudType cloudType;
		if (clouds <= 0f) cloudType = RW_CloudType.None;
		else if (clouds < 0.25f) cloudType = RW_CloudType.Few;
		else if (clouds < 0.5f) cloudType = RW_CloudType.Scattered;
		else if (clouds < 0.75f) cloudType = RW_CloudType.Broken;
		else cloudType = RW_CloudType.Overcast;

		RW_WeatherType weatherType = fog >= 0.5f ? RW_WeatherType.Fog : RW_WeatherType.Clear;

		return new RW_Weather(
			initialAirportLatitude: hour,
			weatherType: weatherType,
			_cloudType: cloudType,
			cloudBase_ft: 3000f,
			wind_knots: Mathf.Clamp01(wind) * 30f,
			wind_angle: 0f,
			airportIdent: airportIdent,
			_day_time_type: 0
		);
	}
}
