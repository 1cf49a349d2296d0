/*
 * Blinks the first child object: every CicleTime seconds it turns on, and a second coroutine turns
 * it off OnTime seconds later.
 */
using System.Collections;
using UnityEngine;
public class TimeLights : MonoBehaviour
{
	public float CicleTime = 2;
	public float OnTime = 1;
	bool LightsOn;
	GameObject LightsGroup;
	
	void Start()
	{
		// Blinking starts only if a level with an active aircraft exists.
		if (Level.ActiveLevel!= null &&  Level.ActiveLevel.ActiveAircraft.gameObject!=null)
		{
			LightsGroup = transform.GetChild(0).gameObject;
			StartCoroutine(updateValue());
		}
	}

	IEnumerator updateValue()
	{
        while (true)
        {
			LightsOn = true;
			LightsGroup.SetActive(LightsOn);
			// Each cycle starts its own off timer.
			StartCoroutine(updateValueOff());
			yield return new WaitForSeconds(CicleTime);
		}
	}

	IEnumerator updateValueOff()
    {
		yield return new WaitForSeconds(OnTime);
		LightsOn = false;
		LightsGroup.SetActive(LightsOn);
	}
}
