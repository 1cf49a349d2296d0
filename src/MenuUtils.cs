/*
 * Shows and hides the device's large activity spinner through Unity's Handheld API.
 */
using UnityEngine;

public class MenuUtils {

	public static void StartActivityIndicator() {
		// Activity indicator
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		// The style is set first so that this start uses it.
		Handheld.StartActivityIndicator ();
	}

	public static void StopActivityIndicator(){
		Handheld.StopActivityIndicator ();
	}
}
