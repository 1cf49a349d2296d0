/*
 * Reports one chosen fuel check on the active aircraft's left, right or both tank ratios.
 */
using UnityEngine;

public class GUI_Alarm_Fuel : GUI_Alarm_Base 
{
	public enum AlarmType
	{
		left,
		right,
		asy,
	}

	public AlarmType alarmType;
	
	protected override bool isInAlarm ()
	{
		bool result = false;
		FuelManager manager = Level.ActiveLevel .ActiveAircraft.fuelManager;
		if(alarmType == AlarmType.left)
		{
			if(manager.getTankRatio (FuelManager.TankPosition.Left)<0.05f)
			{
				result = true;
			}
		}

		if(alarmType == AlarmType.right)
		{
			if(manager.getTankRatio (FuelManager.TankPosition.Right)<0.05f)
			{
				result = true;
			}
		}

		if(alarmType == AlarmType.asy)
		{
			// Compares ratios, not amounts: 0.30 left and 0.24 right differ by 0.06, above 0.05,
			// so alarm.
			if(Mathf.Abs(manager.getTankRatio (FuelManager.TankPosition.Left)-manager.getTankRatio (FuelManager.TankPosition.Right))>0.05f)
			{
				result = true;
			}
		}

		return result;

	}
}
