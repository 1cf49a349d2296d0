/*
 * Sends OnClick to this object's scripts when button 2 goes down, with no pause check.
 */
using UnityEngine;

public class JoyMainAction : MonoBehaviour 
{
	private void Update()
	{
		if (JoypadBridge.player.GetButtonDown (2))
			gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
