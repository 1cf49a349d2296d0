using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The keyboard bindings: for each keyboard action, the name of its key (Unity key names such as
/// "w" or "space"). A binding is saved in PlayerPrefs as "InputKey_" + action; a missing or empty
/// one takes its default.
/// </summary>
public class InputKeys
{
	/// <summary>
	/// The actions and their default keys, in order.
	/// </summary>
	private static readonly string[,] defaults = new string[,]
	{
		{ "KeyThrottleUp", "w" },
		{ "KeyThrottleDown", "s" },
		{ "KeyFlaps", "f" },
		{ "KeyGear", "g" },
		{ "KeyAirbrake", "b" },
		{ "KeyReverser", "v" },
		{ "KeyBrake", "space" },
		{ "KeyCamera", "c" },
		{ "KeyPause", "p" },
		{ "KeyRestart", "r" }
	};

	/// <summary>
	/// Action -> key name, as last loaded.
	/// </summary>
	public static Dictionary<string, string> Keys = new Dictionary<string, string>();

	/// <summary>
	/// Loads the bindings without writing anything.
	/// </summary>
	public static void Load()
	{
		Load(false);
	}

	/// <summary>
	/// Loads the bindings; with saveDefaults the defaults taken for missing bindings are also
	/// written to PlayerPrefs (done once at start-up, like the other preference defaults).
	/// </summary>
	public static void Load(bool saveDefaults)
	{
		Dictionary<string, string> keys = new Dictionary<string, string>();
		for (int i = 0; i < defaults.GetLength(0); i++)
		{
			string action = defaults[i, 0];
			string prefKey = "InputKey_" + action;
			string key = PlayerPrefs.GetString(prefKey, string.Empty);
			if (string.IsNullOrEmpty(key))
			{
				key = defaults[i, 1];
				if (saveDefaults)
				{
					PlayerPrefs.SetString(prefKey, key);
				}
			}
			keys[action] = key;
		}
		Keys = keys;
	}
}
