/// <summary>
/// The precipitation or visibility of a weather setting.
/// </summary>
public enum RW_WeatherType
{
	Clear,
	Rain,
	Snow,
	Fog
}
