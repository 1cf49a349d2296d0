/*
 * Shows vertical speed in feet per minute, clamped to ±6000, with "- " before any value not above
 * zero, so zero reads "- 0". While the altitude sensor is damaged it blinks an error text instead.
 */
using UnityEngine;

public class GUI_CurrentVerticalSpeed_Label : GUI_UpdateEvery_Label 
{

	public string ErrorString = "ERR";

	protected override void UpdateEvery () 
	{
		if (Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
		{
			label.text = Time.time%1.0f > .5f?ErrorString:string.Empty;
			return;
		}	
		
		int feetPerMinute = Mathf.Clamp((int)( (StateManager.ActiveStateManager.VerticalSpeed / 0.3048f) * 60), -6000,6000);

		string newLable = string.Format("{0} {1}", (feetPerMinute > 0)?string.Empty:"- ", Mathf.Abs(feetPerMinute));
		
		if (!newLable.Equals(label.text))
		{
			label.text = newLable;
		}
	}
	
}
