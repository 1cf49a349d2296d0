using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A challenge the player can earn stars in. Each is identified by its id, and its stars are kept
/// in PlayerPrefs under "el_challenger_" + id + "_stars", so they are read fresh every time.
/// </summary>
public class ChallengerBase
{
	/// <summary>
	/// The challenges the levels have: low fly, slalom gates, close call and stop zone.
	/// </summary>
	private static readonly string[] challengerIds = { "LowFly", "Slalom", "CloseCall", "StopZone" };

	public string id;
	public int stars;

	private string key;

	private ChallengerBase(string _id)
	{
		this.id = _id;
		this.key = "el_challenger_" + id + "_stars";
		// A missing key reads as 0 stars; a negative value is treated as none.
		this.stars = Mathf.Max(0, PlayerPrefs.GetInt(key, 0));
	}

	/// <summary>
	/// A fresh list, in catalogue order, with the stars saved now.
	/// </summary>
	public static List<ChallengerBase> getAllChallengers()
	{
		List<ChallengerBase> challengers = new List<ChallengerBase>();
		foreach (string challengerId in challengerIds)
		{
			challengers.Add(new ChallengerBase(challengerId));
		}
		return challengers;
	}

	/// <summary>
	/// 0 for a null or empty list.
	/// </summary>
	public static int getSumOfStarsOf(List<ChallengerBase> challengers)
	{
		int sum = 0;
		if (challengers == null)
		{
			return sum;
		}
		foreach (ChallengerBase challenger in challengers)
		{
			sum += challenger.stars;
		}
		return sum;
	}

	/// <summary>
	/// Clears the saved stars of every challenge.
	/// </summary>
	public static void ResetAll()
	{
		foreach (ChallengerBase challenger in getAllChallengers())
		{
			PlayerPrefs.DeleteKey(challenger.key);
		}
	}
}
