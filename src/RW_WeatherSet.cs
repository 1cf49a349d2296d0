using UnityEngine;

/// <summary>
/// The weather the world shows, from the flight's weather: how dense the clouds scattered over the
/// HD zone are.
/// </summary>
public class RW_WeatherSet : MonoBehaviour
{
	public static RW_WeatherSet instance;

	/// <summary>
	/// 0 (no clouds) to 1 (overcast): a quarter for each step of the cloud cover.
	/// </summary>
	public float CloudsDensity = 0f;

	private void Awake()
	{
		instance = this;

		if (Master.currentPlayBox != null && Master.currentPlayBox.weather != null)
		{
			CloudsDensity = (float)Master.currentPlayBox.weather.CloudType / (float)RW_CloudType.Overcast;
		}
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
