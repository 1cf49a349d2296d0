/*
 * Sends OnPress with the new state each time the chosen trigger flips between pressed and
 * released, both triggers sharing one axis.
 */
using UnityEngine;

public class JoyActionTriggerPressLink : MonoBehaviour
{		
	public enum LeftRight {Left, Right}
	public LeftRight Trigger = LeftRight.Left;

	private float lastValue = 0;
	private bool lastPressed = false;

	private void Update()
	{
		if (Master.Paused)
			return;

		bool pressed = false;

		float current = JoypadBridge.player.GetAxis (11);
		// Measured from the value saved at the last flip, not the previous frame: Left at -0.5
		// then -0.3 gives 0.2, so it reads released.
		float direction = current - lastValue;
		
		if (Trigger == LeftRight.Left && current<-.1f && direction <= 0)
			pressed = true;
		
		if (Trigger == LeftRight.Right && current>.1f && direction >= 0)
			pressed = true;
		
		if (lastPressed != pressed) 
		{
			lastValue = current;
			gameObject.SendMessage ("OnPress", pressed, SendMessageOptions.DontRequireReceiver);				
			lastPressed = pressed;
		}
	}
}
