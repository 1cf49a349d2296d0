/*
 * Shows the active altitude in feet on a label, either whole or split into thousands and a
 * zero-padded remainder. While the altitude sensor is damaged it blinks an error text instead,
 * once per second.
 */
using UnityEngine;

public class GUI_CurrentAltidute_Label : GUI_UpdateEvery_Label 
{

	public enum AltitudeMode
    {
		Total,
		Kilo,
		Kilo_Part
	}

	public AltitudeMode Mode;
	public string ErrorString = "ERR";

	protected override void UpdateEvery () 
	{
		string newLabel = string.Empty;
		if (Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
		{
			// Kilo mode stays blank while damaged; the other modes blink.
			if (Mode != AltitudeMode.Kilo)
				newLabel = Time.time%1.0f > .5f?ErrorString:string.Empty;
		}
		else
		{
			int feet =(int)(StateManager.ActiveStateManager.Altitude / 0.3048f);
			if (Mode == AltitudeMode.Total)
				newLabel = feet.ToString();

			if (Mode == AltitudeMode.Kilo)
			{
				feet /=1000;
				newLabel = feet.ToString();
			}
			if (Mode == AltitudeMode.Kilo_Part)
			{
				feet %= 1000;
				// For example, 12345 feet shows 345 here and 12 in Kilo mode.
				newLabel = feet.ToString("000");
			}
		}

		if (!newLabel.Equals(label.text))
		{
			label.text = newLabel;
		}
	}
}
