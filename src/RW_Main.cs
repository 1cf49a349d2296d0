using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world's data: the airports, read from the "airports" text resource shipped with the game
/// (one RW_Airport.Parse record a line), and the extra objects placed in an HD zone.
/// </summary>
public class RW_Main
{
	private static Dictionary<string, RW_Airport> airports = null;

	/// <summary>
	/// (Re)loads every airport. Blank lines are skipped; a line that does not parse is logged and
	/// skipped; for a repeated ident the first record is kept. A missing resource leaves no
	/// airports.
	/// </summary>
	public static void Init()
	{
		Dictionary<string, RW_Airport> loaded = new Dictionary<string, RW_Airport>();

		TextAsset asset = Resources.Load<TextAsset>("airports");
		if (asset == null)
		{
			Debug.LogError("RW_Main: airports resource not found");
			airports = loaded;
			return;
		}

		string[] lines = asset.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if (line.Length == 0)
			{
				continue;
			}

			try
			{
				RW_Airport airport = RW_Airport.Parse(line);
				if (!loaded.ContainsKey(airport.Ident))
				{
					loaded.Add(airport.Ident, airport);
				}
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("RW_Main: airports line {0} not read ({1}): {2}", i + 1, e.Message, line));
			}
		}

		airports = loaded;
		Debug.LogFormat("RW_Main: {0} airports loaded", airports.Count);
	}

	/// <summary>
	/// The airport with this ident, or null when there is none. Loads the airports on first use.
	/// </summary>
	public static RW_Airport getAirport(string ident)
	{
		if (airports == null)
		{
			Init();
		}

		RW_Airport airport = null;
		if (ident != null)
		{
			airports.TryGetValue(ident, out airport);
		}
		return airport;
	}

	/// <summary>
	/// Puts the extra objects of a tagged place of an HD zone under it: the resource
	/// "rworld/objects/" + name, when it exists, at the target's position and rotation.
	/// </summary>
	public static void LoadAdditionalObjecs(string name, Transform target)
	{
		UnityEngine.Object asset = Resources.Load("rworld/objects/" + name);
		if (asset == null)
		{
			return;
		}

		GameObject additional = (GameObject)UnityEngine.Object.Instantiate(asset, target.position, target.rotation);
		additional.transform.parent = target;
	}
}
