/*
 * Shows the target altitude in feet, or a blinking ERR while the altitude sensor is damaged.
 */
using UnityEngine;

public class GUI_Target_Altidute_Label : GUI_UpdateEvery_Label
{
	protected override void UpdateEvery()
	{
		if (Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
		{
			// ERR shows only in the second half of each second.
			label.text = Time.time % 1f > 0.5f ? "ERR" : string.Empty;
		}
		else
		{
			// The cast truncates, so 1000 m gives 3280 ft.
			int feet = (int)(RW_NavigationManager.instance.NavigationState.targetAltitude / 0.3048f);
			label.text = feet.ToString();
		}
	}
}
