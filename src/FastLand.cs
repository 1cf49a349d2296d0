using UnityEngine;

/// <summary>
/// The score side of a Land Now flight. The best score is kept in PlayerPrefs "StatBestScore";
/// a flight sets a new record when that best score has gone up since the flight's box was made.
/// </summary>
public class FastLand
{
	/// <summary>
	/// The two columns of the landing points report, one line per entry.
	/// </summary>
	public class FastLandReportStrings
	{
		public string col1 = string.Empty;
		public string col2 = string.Empty;
	}

	private int bestScoreAtStart;

	public FastLand()
	{
		bestScoreAtStart = PlayerPrefs.GetInt("StatBestScore", 0);
	}

	public bool NewRecord
	{
		get
		{
			return PlayerPrefs.GetInt("StatBestScore", 0) > bestScoreAtStart;
		}
	}

	/// <summary>
	/// No landing points are awarded by this build's levels, so both columns are empty; the
	/// result panel then shows only the best score.
	/// </summary>
	public FastLandReportStrings getLandsPointReports()
	{
		return new FastLandReportStrings();
	}
}
