/*
 * Shows the target speed in knots, or a blinking ERR while the speed sensor is damaged.
 */
using UnityEngine;

public class GUI_Target_Speed_Label : GUI_UpdateEvery_Label
{
	protected override void UpdateEvery()
	{
		if (Level.ActiveLevel.ActiveAircraft.damageManager.speedSensor.isCurrentyDamaged)
		{
			// The label is blank in the first half of each second, so ERR blinks.
			label.text = Time.time % 1f > 0.5f ? "ERR" : string.Empty;
		}
		else
		{
			// The cast truncates, so 100 m/s gives 194 knots.
			int knots = (int)(RW_NavigationManager.instance.NavigationState.targetSpeed / 0.514444f);
			label.text = knots.ToString();
		}
	}
}
