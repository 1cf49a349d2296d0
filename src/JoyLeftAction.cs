/*
 * While axis 6 stays below -0.125, sends the named message at once and then every 0.75 real-time
 * seconds, with no pause check.
 */
using UnityEngine;

public class JoyLeftAction : MonoBehaviour 
{
	public string Event ="OnClick";    
	private float last = - 1;
	
	private void Update()
	{
		if (JoypadBridge.player.GetAxis (6) < -0.125f)
		{			
			if (Time.realtimeSinceStartup - last > 0.75f)
			{
				last = Time.realtimeSinceStartup;
				gameObject.SendMessage(Event, SendMessageOptions.DontRequireReceiver);	
			}			
		}

		// Letting go resets the timer, so the next push fires at once.
		if (JoypadBridge.player.GetAxis (6) > -0.125f)		
			last = -1;
	}
}
