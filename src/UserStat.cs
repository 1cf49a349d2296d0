/*
 * Plain data class, not a MonoBehaviour, holding a player's progress counts and a title.
 */
using UnityEngine;

public class UserStat  {

	public int scenariosCompleted;
	public int starTier;
	public int starsAcquired;
	public string title;

}
