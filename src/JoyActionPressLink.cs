/*
 * Turns the mapped button's down and up edges into OnPress(true) and OnPress(false) messages on
 * this object, doing nothing while paused.
 */
using UnityEngine;

public class JoyActionPressLink : MonoBehaviour
{		
	public int ActionMapped = 0;

	private void Update()
	{
		if (Master.Paused)
			return;
		
		if (JoypadBridge.player.GetButtonDown (ActionMapped))
			gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);	
		if (JoypadBridge.player.GetButtonUp (ActionMapped))
			gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);	
	}
}
