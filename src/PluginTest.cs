/*
 * Debug screen. Start initializes Heyzap ads. Each OnGUI pass draws four 400x100 buttons that open
 * the achievements UI, force a Crashlytics crash, send an analytics design event, or open the ad
 * mediation test suite.
 */
using UnityEngine;

public class PluginTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Heyzap initialization
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);

		
	}
	
	void OnGUI () {


		GUILayout.Space(50);

		if (GUILayout.Button("GS ACH",GUILayout.Width(400), GUILayout.Height(100)))
		{
			Social.Active.ShowAchievementsUI();
		}

		if (GUILayout.Button("Simulate Crash",GUILayout.Width(400), GUILayout.Height(100)))
		{	
			Fabric.Crashlytics.Crashlytics.Crash();
		}

		if (GUILayout.Button("Game Analytics",GUILayout.Width(400), GUILayout.Height(100)))
		{	
			RAnalytics.DesignEvents("CAREER","View",null,null,null);
		}

		// Heyzap Test suite
		if (GUILayout.Button("HeyZap Test Suite",GUILayout.Width(400), GUILayout.Height(100)))
		{	
			Heyzap.HeyzapAds.ShowMediationTestSuite();
		}

		// Checked inside OnGUI, so Escape (the Android back key) quits from this screen.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
