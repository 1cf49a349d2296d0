/*
 * Reports an alarm while the active aircraft's flaps are moving.
 */
using UnityEngine;

public class GUI_Alarm_FlapMoving : GUI_Alarm_Base 
{
	protected override bool isInAlarm()
	{
		return Level.ActiveLevel.ActiveAircraft.flapsIsMoving;
	}
}
