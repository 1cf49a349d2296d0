using System;
using UnityEngine;

public class CyvavanApps : MonoBehaviour
{


	public static string GetAppName(string bundleId)
	{
		// Returns the text after the last dot, so "it.cyvavan.blues" gives "blues"; an id with no
		// dot comes back whole.
		return bundleId.Split('.')[bundleId.Split('.').Length - 1];
	}

	
	public static string GetUrlIdentifier(string bundleId)
	{
		return bundleId + ".url";
	}

	
	public static string GetUrlSchema(string bundleId)
	{
		// Built from the last segment only, so "it.cyvavan.pan" yields the scheme "cyvavan.pan".
		return "cyvavan." + CyvavanApps.GetAppName(bundleId);
	}

	/// <summary>
	/// Each inner array groups the editions of one game, such as a full, lite or pro build.
	/// </summary>
	public static readonly string[][] BundleIds = new string[][]
	{
		new string[]
		{
			"it.cyvavan.airnavyfighters",
			"it.cyvavan.airnavyfighterslite",
			"it.cyvavan.airnavyfightersx"
		},
		new string[]
		{
			"it.cyvavan.airfighters",
			"it.cyvavan.airfighterspro"
		},
		new string[]
		{
			"it.cyvavan.hmsdestroyer",
			"it.cyvavan.hmsdestroyerlite"
		},
		new string[]
		{
			"it.cyvavan.blues"
		},
		new string[]
		{
			"it.cyvavan.f18carrierlandingii",
			"it.cyvavan.f18carrierlandingiipro"
		},
		new string[]
		{
			"it.cyvavan.extremelandings",
			"it.cyvavan.extremelandingspro"
		},
		new string[]
		{
			"it.cyvavan.f18carrierlanding",
			"it.cyvavan.f18carrierlandinglite"
		},
		new string[]
		{
			"it.cyvavan.pan"
		},
		new string[]
		{
			"it.cyvavan.helicopter",
			"it.cyvavan.helicopterpro"
		},
		new string[]
		{
			"it.cyvavan.historicallandings"
		},
		new string[]
		{
			"it.cyvavan.marinamilitare"
		}
	};
}
