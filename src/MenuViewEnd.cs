/*
 * Drives the failed-result screen. InitView may lock the page briefly when ads are on, shows a
 * one-time interstitial after a skip, sends per-mode analytics once, and fills either the
 * fast-land result panel or the mission/challenge box. Home, Restart and Replay each log a
 * mode-specific analytics event. Home and Restart then route through the no-internet popup and an
 * interstitial, and load a scene only in the innermost callback.
 */
using UnityEngine;

public class MenuViewEnd : MenuView {
	public UILabel title;
	public UILabelWriter debrifing;
	public UILabel resultTitle;
	public GameObject MissionChallengResultBox;
	public GameObject PageLock;
    public FastLandResultManager fastLandResultManager;
	
	/// <summary>
	/// Cleared on the first skip-triggered InitView, so the skip interstitial is shown at most once
	/// for this instance.
	/// </summary>
	bool firstTime = true;
    /// <summary>
    /// Keeps the result events from being sent again if InitView runs more than once on this
    /// instance.
    /// </summary>
    bool analitycsSended;
	
	void DeactivatePageLock() {
		PageLock.SetActive (false);
	}
	
	public override void InitView () {

		// In our game, we used ad blocker popup in MenuView End and not in Launcher,
		// so the popup is showed a few seconds to give time to Unity Ads to load its content.
		if (Master.Ads) {
			PageLock.SetActive (true);
			// Invoke finds the method by its string name, so renaming DeactivatePageLock would
			// leave PageLock on.
			Invoke ("DeactivatePageLock", 3.0f);
		}

		iAD.LoadBannerIfNeeded("banner_game_end_fail");
		if(Level.ActiveLevel.skipPressed && firstTime) {
			firstTime = false;

			PopupNoInternet.instance.ShowIfNeeded(delegate {
				iAD.StaticShowInterstitial("game_legacy");
			});

		}
		
		base.InitView();
		
		Time.timeScale = 1.0f;
		// On quality levels below 2, the destroyed model's rigid body is switched off.
		if(QualitySet.GlobalLevel < 2) {
			Level.ActiveLevel.ActiveAircraft.goModelDestroyed.GetComponent<AircraftBrokeManager>().OffRigidBody();
		}

        if(!analitycsSended){
			// Only the first matching mode is logged, so a fast-land box never reaches the career
			// branch.
			if(Master.currentPlayBox.isFastLand){
				RAnalytics.DesignEvents("LANDNOW", "Results", "TotalResults");
				RAnalytics.DesignEvents("LANDNOW", "Results", "MissionFail", Master.Aircraft, "" + Master.currentPlayBox.level);
				Fabric.Answers.Answers.LogLevelEnd("LANDNOW");
			}
			else if(Master.currentPlayBox.isMission || Master.currentPlayBox.isChallenge){
				RAnalytics.DesignEvents("CAREER", "Results", "TotalResults");
				RAnalytics.DesignEvents("CAREER", "Results", "MissionFail", Master.currentPlayBox.PlayID + "_Fail");
				// A missing key reads as -99999, so it becomes 5; a stored 10 is left as it is,
				// and any other value is overwritten with 5.
				if(PlayerPrefs.GetInt ("CareerMissionFailed_"+Master.currentPlayBox.PlayID,-99999)!=10){
					PlayerPrefs.SetInt ("CareerMissionFailed_"+Master.currentPlayBox.PlayID,5);
				}
				Fabric.Answers.Answers.LogLevelEnd("CAREER");
			}
			else if(Master.currentPlayBox.isFlightSimulator){
				RAnalytics.DesignEvents("FLIGHTSIM", "Results", "TotalResults");
				RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionFail", Master.Aircraft, "" + Master.currentPlayBox.subLevel);
				Fabric.Answers.Answers.LogLevelEnd("FLIGHTSIM");
			}
			
			analitycsSended = true;
		}
		
		title.text = Master.currentPlayBox.Title;

		// The fast-land panel and the mission/challenge box are toggled opposite to each other, so
		// only one result layout is visible.
		if (Master.currentPlayBox.isFastLand){
			resultTitle.text = Localization.Get("fastland_result_fail_title");
			fastLandResultManager.gameObject.SetActive (true);
			MissionChallengResultBox.SetActive(false);
			fastLandResultManager.InitForFailLanding ();
		} else {
			fastLandResultManager.gameObject.SetActive (false);
			MissionChallengResultBox.SetActive(true);
			if (Master.currentPlayBox.isChallenge)
				resultTitle.text = Localization.Get("challenge_result_fail_title");
			else
				resultTitle.text = Localization.Get("mission_result_fail");	
			debrifing.setText(Level.ActiveLevel.EndMessage, true);
		}
	}
	
	
	/**
	 * Ritorna al menu'
	 */
	public void Home() {
		// The analytics event is sent before the ad flow, so it is logged even if the scene load
		// is delayed.
		if (Master.currentPlayBox.isFastLand){
			RAnalytics.DesignEvents("LANDNOW", "Results", "MissionMenu", Master.Aircraft, "" + Master.currentPlayBox.level);
		} else if (Master.currentPlayBox.isMission || Master.currentPlayBox.isChallenge){
			RAnalytics.DesignEvents("CAREER", "Results", "MissionMenu", Master.currentPlayBox.PlayID + "_Menu");
		} else if(Master.currentPlayBox.isFlightSimulator) {
			RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionMenu", Master.Aircraft, "" + Master.currentPlayBox.subLevel);
		}
		
		// The main menu scene loads only after the popup callback and then the interstitial
		// callback both run.
		PopupNoInternet.instance.ShowIfNeeded(delegate {
			iAD.StaticShowInterstitialAndCall("game_end", delegate {
				Time.timeScale = 1.0f;
				MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
			} );
		});

	}
	
	/**
	 * Ricomincia la stessa missione
	 */
	public void Restart() {
		if (Master.currentPlayBox.isFastLand){
			RAnalytics.DesignEvents("LANDNOW", "Results", "MissionRetry", Master.Aircraft, "" + Master.currentPlayBox.level);
		} else if (Master.currentPlayBox.isMission) {
			RAnalytics.DesignEvents("CAREER", "Results", "MissionRetry", Master.currentPlayBox.PlayID + "_Retry", "-1_Retry");
		} else if (Master.currentPlayBox.isChallenge) {
			RAnalytics.DesignEvents("CAREER", "Results", "MissionRetry", Master.currentPlayBox.PlayID + "_Retry", "-1_Retry");
		} else if (Master.currentPlayBox.isFlightSimulator) {
			RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionRetry", Master.Aircraft, "" + Master.currentPlayBox.subLevel);
		}
		
		PopupNoInternet.instance.ShowIfNeeded(delegate {
			iAD.ShowEndOrStartInterstitialAndCall(delegate {
				// Input calibration is reset before the current scene is reloaded by name.
				InputManager.ActiveInputManager.SetCalibration();
				Time.timeScale = 1.0f;
				MenuMaster.PlaySceneLevel(Application.loadedLevelName);
			});
		});
	}
	
	/**
	 * Replay della missione
	 */
	public void Replay() {
		
		if (Master.currentPlayBox.isFastLand){
			RAnalytics.DesignEvents("LANDNOW", "Results", "MissionReplay", Master.Aircraft, "" + Master.currentPlayBox.level);
		} else if (Master.currentPlayBox.isMission){
			RAnalytics.DesignEvents("CAREER", "Results", "MissionReplay", Master.currentPlayBox.PlayID + "_Replay");
		} else if (Master.currentPlayBox.isChallenge) {
			RAnalytics.DesignEvents("CAREER", "Results", "MissionReplay", Master.currentPlayBox.PlayID + "_Replay");
		} else if (Master.currentPlayBox.isFlightSimulator){
			RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionReplay", Master.Aircraft, "" + Master.currentPlayBox.subLevel);
		}
		
		// Unlike Home and Restart, Replay shows no popup or ad and only switches the menu view.
		MenuMaster.instance.LoadView("Replay");
		
	}
	
	
	void Update() {
		
		// Fires Restart on the frame the KeyRestart button is released.
		if (Input.GetButtonUp("KeyRestart")) {
			Restart();
		}
		
	}
}
