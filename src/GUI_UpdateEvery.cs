/*
 * Calls the overridable UpdateEvery hook every updateEvery seconds while enabled, and on demand
 * through UpdateNow.
 */
using UnityEngine;

public class GUI_UpdateEvery : MonoBehaviour
{
	protected virtual void OnEnable()
	{
		base.InvokeRepeating("UpdateEvery", 0f, this.updateEvery);
	}

	protected virtual void OnDisable()
	{
		CancelInvoke("UpdateEvery");
	}

	public void UpdateNow()
	{
		this.UpdateEvery();
	}

	protected virtual void UpdateEvery()
	{
	}

	public float updateEvery = 0.5f;
}
