using UnityEngine;

/// <summary>
/// A navigation target: an airport by ident and the direction of its runway (0 the airport's
/// orientation, 1 the reverse). The mission's airport is at the world origin; another airport is
/// placed from its coordinates on a flat map around it.
/// </summary>
public class RW_NavigationTarget
{
	const float metresPerDegree = 111320f;

	private string ident;
	private int runway;

	public RW_NavigationTarget(string _ident, int _runway)
	{
		ident = _ident;
		runway = _runway;
	}

	internal Vector3 getWorldPosition()
	{
		foreach (RW_ILS ils in RW_ILS.AllILSs)
		{
			if (ils.runwayIdent == ident && ils.runwayOrder == runway)
			{
				return ils.transform.position;
			}
		}

		RW_Airport target = RW_Main.getAirport(ident);
		RW_Airport origin = RW_NavigationManager.instance != null ? RW_NavigationManager.instance.airport : null;
		if (target == null || origin == null)
		{
			return Vector3.zero;
		}
		float x = (target.Longitude - origin.Longitude) * metresPerDegree * Mathf.Cos(origin.Latitude * Mathf.Deg2Rad);
		float z = (target.Latitude - origin.Latitude) * metresPerDegree;
		return new Vector3(x, 0f, z);
	}
}
