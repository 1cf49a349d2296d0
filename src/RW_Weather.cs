using System;

/// <summary>
/// The weather of a flight: sky, cloud layer, wind and the time it is set at. Missions give it in
/// their catalogue (MissionSummary); the flying level reads Wind, WindDirection and CloudsBase.
/// </summary>
public class RW_Weather
{
	private const float FT_TO_M = 0.3048f;

	/// <summary>
	/// As the catalogue names it. Its values there run from 3 to 23, so they read as the hour of
	/// the day the flight starts at rather than a latitude.
	/// </summary>
	public float InitialAirportLatitude;
	public RW_WeatherType WeatherType;
	public RW_CloudType CloudType;
	/// <summary>
	/// Height of the cloud base in metres (given in feet).
	/// </summary>
	public float CloudsBase;
	/// <summary>
	/// Wind speed in knots.
	/// </summary>
	public float Wind;
	/// <summary>
	/// Degrees, as given; the level turns it relative to the runway.
	/// </summary>
	public float WindDirection;
	public string AirportIdent;
	public int DayTimeType;
	/// <summary>
	/// The day of the flight; today when none is given.
	/// </summary>
	public DateTime Date;

	public RW_Weather(float initialAirportLatitude, RW_WeatherType weatherType, RW_CloudType _cloudType, float cloudBase_ft, float wind_knots, float wind_angle, string airportIdent, int _day_time_type)
		: this(initialAirportLatitude, weatherType, _cloudType, cloudBase_ft, wind_knots, wind_angle, airportIdent, _day_time_type, DateTime.Today)
	{
	}

	public RW_Weather(float initialAirportLatitude, RW_WeatherType weatherType, RW_CloudType _cloudType, float cloudBase_ft, float wind_knots, float wind_angle, string airportIdent, int _day_time_type, DateTime date)
	{
		this.InitialAirportLatitude = initialAirportLatitude;
		this.WeatherType = weatherType;
		this.CloudType = _cloudType;
		this.CloudsBase = cloudBase_ft * FT_TO_M;
		this.Wind = wind_knots;
		this.WindDirection = wind_angle;
		this.AirportIdent = airportIdent;
		this.DayTimeType = _day_time_type;
		this.Date = date;
	}
}
