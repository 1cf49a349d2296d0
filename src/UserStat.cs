using UnityEngine;

/// <summary>
/// Plain data holder with no Unity component behaviour.
/// </summary>
public class UserStat  {

	public int scenariosCompleted;
	public int starsAcquired;
	public int aircraftAquired;
	public string title;

}
