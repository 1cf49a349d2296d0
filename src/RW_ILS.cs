/*
 * Keeps a static list of enabled ILS components, one for each ILS_ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RW_ILS : MonoBehaviour
{
	public static List<RW_ILS> AllILSs = new List<RW_ILS>();

	public int runwayIndex;

	public int runwayOrder;

	public string runwayIdent = String.Empty;

	public string ILS_ID = String.Empty;

	private void OnEnable()
	{
		// Dropping any entry with the same ID first means the most recently enabled instance wins.
		RW_ILS.AllILSs.RemoveAll(a => a.ILS_ID == ILS_ID);
		RW_ILS.AllILSs.Add(this);
	}

	private void OnDestroy()
	{
		if (RW_ILS.AllILSs.Contains(this))
		{
			RW_ILS.AllILSs.Remove(this);
		}
	}
}
