/*
 * While a state manager is active, rotates this transform about Z on each update to show the wind
 * direction relative to the aircraft's heading.
 */
using UnityEngine;

public class GUI_Wind_Heading : UpdateEveryBase
{
	protected override void UpdateEvery()
	{
		if (StateManager.ActiveStateManager != null)
		{
			float needleAngle = Level.ActiveLevel.WindWorldDirection + (RW_WorldManager.instance.PoleHeading - StateManager.ActiveStateManager.AircraftEulerAngles.y);
			transform.localEulerAngles = new Vector3(0f, 0f, -needleAngle);
		}
	}
}
