/*
 * Main menu view: InitView hides ads and the activity indicator, then fills the pilot name, total
 * flight time and rank sprites from saved data. The buttons route to other menu views through
 * MenuMaster, logging analytics on most. FastLand starts a session only after three successful
 * missions. Awake sets the lite button layout and its controller navigation links before any
 * InitView.
 */
using UnityEngine;
using System;
using System.Linq;
using Rewired;

public class MenuViewHome : MenuView {
	
	public UILabel LblPilotName;
	public UILabel LblFlightHour;
	public UISprite grado;
    public UISprite star;
	public UILabelWriter gradoLabel;
	public Transform liteButtons, proButtons;
	
	public GameObject liteFirstController, proFirstController;
	public UIButtonKeysE PrevButton, NextButton, liteCampaignButton, liteStatButton, proCampaignButton, proStatButton;
	
	/// <summary>
	/// Only the lite buttons are shown. Prev/Next and the lite campaign/stat buttons are linked
	/// both ways for up/down controller navigation.
	/// </summary>
	void Awake() {
		liteButtons.gameObject.SetActive(true);
		proButtons.gameObject.SetActive(false);
		FirstControlFocus = liteFirstController;
		PrevButton.selectOnDown = liteStatButton;
		liteCampaignButton.selectOnUp = NextButton;
		
		liteStatButton.selectOnUp = PrevButton;
		NextButton.selectOnDown = liteCampaignButton;
	}
	
	public override void InitView () {
		
		iAD.HideBannerIfNeeded();		
		// Depends on ActivityIndicator.Instance having been set by that component's Awake.
		ActivityIndicator.Instance.Hide();
		
		base.InitView();		
		
		LblPilotName.text = Master.Username;
		
		int flightsim_time = (int) PlayerPrefs.GetFloat ("flighttime", 0.0f);
		// The stored seconds are truncated to whole seconds and split into hours and minutes. For
		// example, 7384 gives hour 2 and minutes (7384-7200)/60 = 3, shown as "02:03".
		int hour = flightsim_time/3600;
		int minutes = (flightsim_time - hour*3600)/60;
		LblFlightHour.text = string.Format (Master.AppCulture,"{0:00}:{1:00}", hour, minutes);
		
		UserStat userStat = Master.getUserStat();
		gradoLabel.setText(userStat.title, true);
		
		// The rank sprite comes from scenariosCompleted, e.g. 2 gives "grado_2_0". The star stays
		// hidden unless starTier is above zero.
		grado.spriteName = string.Format ("grado_{0}_0", userStat.scenariosCompleted);

        star.gameObject.SetActive(userStat.starTier > 0);
        if (userStat.starTier > 0)
            star.spriteName = string.Format("grado_0_{0}", userStat.starTier);
	}

	public void FastLand() { 
		RAnalytics.DesignEvents ("LANDNOW", "View");
		// Counts the successful entries from getMissions(0). Fewer than 3 opens the advice view
		// instead of starting fast land.
		int num_success = MissionSummary.getMissions (0)
			.Where (a => a.success).Count();
		if (num_success < 3) {
			Debug.Log("Fast Land - Consiglio");
			MenuMaster.instance.LoadView ("ConsiglioAtterraOra");
		} else {
			// Reuses the last saved fast-land level index, defaulting to 0. The play box and scene
			// name are stored on Master, while the Loading object is shown and sent FadeIn only if
			// it exists.
			int idx = PlayerPrefs.GetInt ("fastland_selectedlevel", 0);
			Master.currentPlayBox = PlayBox.GetFastLand (idx);
			Master.AutoStartNext = false;
			Master.SelectedSceneName = "level1";
			Master.ActiveMenu = "Home";
			
			if (MenuMaster.instance.Loading != null) {
				MenuMaster.instance.Loading.SetActive (true);
				MenuMaster.instance.Loading.SendMessage ("FadeIn");
			}
		}
	}
	
	public void Campaign() {
		RAnalytics.DesignEvents("CAREER", "View");
		MenuMaster.instance.LoadView("Campaign");
	}

	public void FlightSimulator(){
		RAnalytics.DesignEvents("FLIGHTSIM", "View");
		MenuMaster.instance.LoadView("FlightSimulator");
	}
	
	public void Settings() {
		PlayerPrefs.SetString("LastSettings", "Controls");
		MenuMaster.instance.LoadView("Settings");
	}
	
	public void Stats(){
		RAnalytics.DesignEvents("SETTINGS", "FromName");
		PlayerPrefs.SetString("LastSettings", "Profile");
		MenuMaster.instance.LoadView("Settings");

	}
	
	public void Shop() {
		// The active view's name is kept as SourceMenu. ProductID 0 and TargetPanel 1 open the
		// shop panel with no specific product.
		MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
		MenuViewShopAndMore.ProductID = 0;
		MenuViewShopAndMore.TargetPanel = 1;
		MenuMaster.instance.LoadView("ShopAndMore"); 
	}

	public void Moregames() {
		if (MenuMaster.instance.ActiveMenuView == null)
			return;
		// The lite version opens ShopAndMore on panel 2. Other versions open the More view
		// instead.
		if (Master.LiteVersion) {
			MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewShopAndMore.ProductID = 0;
			MenuViewShopAndMore.TargetPanel = 2; // 2 is for more => + games
			MenuMaster.instance.LoadView ("ShopAndMore");
		}else {
			MenuViewMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewMore.ProductID = 0; // no product specific
			MenuMaster.instance.LoadView ("More");
		}

	}
	
	public void Aircraft() {
		RAnalytics.DesignEvents ("MAINMENU", "Info", "View", Master.ShowedAircraft);
		MenuViewAircraft.fromFreeFlight = false;
		MenuMaster.instance.LoadView("Aircraft");
	}

	public void AircraftViewOrBy() {
		// A purchased aircraft opens its info view. An unpurchased one opens the shop with its
		// productId only in the lite version; otherwise nothing happens.
		if (AircraftsData.isAircraftPurchased (Master.ShowedAircraft)) {
			Aircraft ();
		} else {
			if(Master.LiteVersion)
			{
				RAnalytics.DesignEvents ("MAINMENU", "UnlockNow", Master.ShowedAircraft);
				MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
				MenuViewShopAndMore.ProductID = AircraftsData.Aircraft[Master.ShowedAircraft].productId;
				MenuViewShopAndMore.TargetPanel = 1;
				MenuMaster.instance.LoadView("ShopAndMore");
			}
		}
	}
	
	public void Home() {
		MenuMaster.instance.LoadView("Home");
	}

	void Update() {
		// Escape opens the Exit view, whose own Escape handler returns to Home.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			MenuMaster.instance.LoadView("Exit");
		}
	}

	public void Quit() {
		MenuMaster.instance.LoadView ("ConfermaUscita");
	}
}
