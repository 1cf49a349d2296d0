/*
 * Debug menu view whose buttons return to Home, open the Heyzap mediation test suite and delete
 * all saved PlayerPrefs.
 */
using UnityEngine;

public class MenuViewHack : MenuView
{

	public UISlider Unlockmission; 
	public UISlider ProLite;
	public UISlider ADS;
	public UISlider EngineStart;

	public UISlider antiZFightingSlider;
	public UILabel antiZFightingLabel;
	public UISlider antiZFightingSlider1;
	public UILabel antiZFightingLabel1;


	public void Home()
	{
		MenuMaster.instance.LoadView("Home");
	}

	public void ChangeAntiZFighting(){
	}
	public void ChangeAntiZFighting2(){
	}
	
	public void TestHeyzap()
	{
		Debug.Log("Start ShowMediationTestSuite");
		// Starts the Heyzap SDK here only when the scene has no object named iAD.
		if (GameObject.Find("iAD") == null) Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		Heyzap.HeyzapAds.ShowMediationTestSuite();

	}
	public void ClearPlayerPrefs()
	{
		Debug.Log("ClearPlayerPrefs()");
		PlayerPrefs.DeleteAll();
	}
}
