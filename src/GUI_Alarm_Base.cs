using UnityEngine;

/// <summary>
/// An alarm LED of the cockpit: polls isInAlarm each frame and shows its lit LED while it holds.
/// </summary>
public class GUI_Alarm_Base : MonoBehaviour
{
	/// <summary>
	/// The lit LED, shown only while in alarm.
	/// </summary>
	public GameObject led;

	void Update()
	{
		bool alarm = isInAlarm();
		if (led.activeSelf != alarm)
		{
			led.SetActive(alarm);
		}
	}

	protected virtual bool isInAlarm()
	{
		return false;
	}
}
