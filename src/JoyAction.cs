/*
 * Sends the named message to this object's scripts on the frame the mapped button goes down,
 * unless paused without workInPaused.
 */
using UnityEngine;

public class JoyAction : MonoBehaviour 
{
	public int ActionMapped = 0;
	public bool workInPaused = false;
	public string action = "OnClick";

	private void Update()
	{
		if (Master.Paused && !workInPaused)
			return;
		
		if (JoypadBridge.player.GetButtonDown (ActionMapped))
			gameObject.SendMessage(action, SendMessageOptions.DontRequireReceiver);	
	}
}
