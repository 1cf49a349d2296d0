using UnityEngine;

/// <summary>
/// The graphics level of the device, from 0 (lowest) to 3: desktops 3, tablets 2, phones 1. Lower
/// levels use fewer details (net segments, wreck physics, detailed map) and lighter clouds.
/// </summary>
public class QualitySet
{
	/// <summary>
	/// 2 until Init runs.
	/// </summary>
	public static int GlobalLevel = 2;

	/// <summary>
	/// True on low levels: unused assets are released before a scene change.
	/// </summary>
	public static bool forceMemoryRelease = false;

	/// <summary>
	/// The Resources path of the cloud prefab scattered over an HD zone.
	/// </summary>
	public static string cloudResource = "rworld/Clouds/CloudHD";

	public static void Init()
	{
		if (!Master.IsMobile)
		{
			GlobalLevel = 3;
		}
		else if (Master.IsTablet)
		{
			GlobalLevel = 2;
		}
		else
		{
			GlobalLevel = 1;
		}

		forceMemoryRelease = GlobalLevel < 2;
		cloudResource = GlobalLevel >= 2 ? "rworld/Clouds/CloudHD" : "rworld/Clouds/Cloud";

		Debug.LogFormat("QualitySet: level {0}", GlobalLevel);
	}
}
