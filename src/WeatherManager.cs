/// <summary>
/// The weather as the aircraft feels it: targetRisk (0..1) is the chance per step of a microburst
/// pushing the aircraft down below the cloud base.
/// </summary>
public class WeatherManager
{
	public float targetRisk = 0f;
}
