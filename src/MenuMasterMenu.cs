/*
 * Sets up the menu scene and caches downloaded text. Awake initializes quality settings after the
 * base class. Start resets time and assets, ensures a Manager object exists, opens a view,
 * alternates the background music and shows a rate popup two seconds later. The two download
 * coroutines poll a WWW request for up to 30 seconds and store the text in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

public class MenuMasterMenu : MenuMaster {

	/// <summary>
	/// Kept across scene loads: from -1 Start picks 0, then 2, then 0 again, so each visit switches
	/// tracks.
	/// </summary>
	static int lastMusic = -1;

	protected override void Awake()
	{
		base.Awake ();
		QualitySet.Init ();	
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start() {
			
		InputManager.ActiveInputManager.ScreenSleepSystem();

		Handheld.StopActivityIndicator();
		Time.timeScale = 1;
		Resources.UnloadUnusedAssets();

		iAD.HideBannerIfNeeded();

		// Creating the prefab only when none is found keeps reloads of the menu from duplicating
		// it.
		if (GameObject.Find("Manager") == null)
			Instantiate(Resources.Load("Menu/Manager"));

		//manage master active view or default start view
		if (string.IsNullOrEmpty(Master.ActiveMenu)) {
			if (!string.IsNullOrEmpty(StartView)) {
				LoadView(StartView);
			}
		} else {
			LoadView (Master.ActiveMenu);
		}

		if (!Master.IntroMusicPlayed) {
			Master.IntroMusicPlayed = true;
		}

		if (lastMusic == 0) {
			lastMusic = 2;
		} 
		else {
			lastMusic = 0;
		}
		BackgroundMusicManager.FadeToMusic(lastMusic);
		StartCoroutine(ShowRatePopup());
	}

	private IEnumerator ShowRatePopup() {
		yield return new WaitForSeconds(2f);
		PaperPlaneTools.RateBox.Instance.Show();
	}

	IEnumerator downloadmeteo() {
		string url = "https://game-services.example/el/meteo.txt";

		WWW w = new WWW(url);

		float duration = 0f;
		while (!w.isDone && duration < 30 && w.error == null){
			duration+=Time.deltaTime;
			yield return 0;
		}
		if (w.error == null && duration<30)
		{
			PlayerPrefs.SetString("Meteo",w.text);
		}
		else
		{
			Debug.Log(w.error);
		}
	}

	IEnumerator checkCyvavanAds() {

		// Runs only once nothing is cached and the network is reachable.
		if (!PlayerPrefs.HasKey("CyvavanAds") && Application.internetReachability != NetworkReachability.NotReachable)
		{
			string ads_url = string.Format("https://game-services.example/el/ads_{0}.txt", Master.Market.ToString().ToLower());
			
			WWW w = new WWW(ads_url);
			
			float duration = 0f;
			while (!w.isDone && duration < 30 && w.error == null){
				duration+=Time.deltaTime;
				yield return 0;
			}
			if (w.error == null && duration<30)
			{
				string[] lines = w.text.Split('\n');
				// The first line serves as an id, so the cached text is replaced only when it
				// changes.
				if (lines[0] != PlayerPrefs.GetString("CyvavanAdsId",string.Empty))
				{
					PlayerPrefs.SetString("CyvavanAdsId",lines[0]);
					PlayerPrefs.SetString("CyvavanAds",w.text);
				}
				
			}
			else
			{
				Debug.Log(w.error);
			}
		}
	}
}
