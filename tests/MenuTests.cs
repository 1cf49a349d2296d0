/*
 * Drives the menu scene in process through its views. Each test starts from Menu.Start on a clean
 * save folder and calls the same view methods the buttons call. Assertions read the active view
 * from MenuMaster, the static state of Master, and PlayerPrefs. EngineLoop.Run advances frames
 * wherever a view switch, store listing or scene load finishes over several frames. Tests that
 * change static state set it back before ending, because it outlives the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void HomeButtonsOpenTheirViewsBackReturnsEscapeOpensExitAndExitQuits()
    {
        MenuMaster menu = Menu.Start();
        MenuViewHome home = Menu.View<MenuViewHome>();
        var copy = new GameObject("copy");          // a prefab copy, never woken, takes no Instance
        copy.SetActive(false);
        copy.AddComponent<ActivityIndicator>();
        // After the inactive copy is added, the menu's own indicator must still be the singleton.
        Assert.Same(menu.activityIndicator, ActivityIndicator.Instance);
        home.Settings();
        Assert.IsType<MenuViewSettings>(menu.ActiveMenuView);
        Assert.False(home.gameObject.activeSelf);
        Support.Click("Home");                      // the back button: Home's method, its view not showing
        Assert.Same(home, menu.ActiveMenuView);
        // Escape is read on a later frame, so two frames run before the Exit view is expected to
        // be active.
        Input.TapKey(KeyCode.Escape);
        EngineLoop.Run(2);
        Menu.View<MenuViewExit>().Back();
        Assert.Same(home, menu.ActiveMenuView);
        // Exit is reached again, this time by name, and Exit() then has to set the engine's quit
        // request.
        menu.LoadView("Exit");
        Menu.View<MenuViewExit>().Exit();
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void LandNowAdvisesUntilThreeChapterZeroWinsThenSelectsTheFastLand()
    {
        MenuMaster menu = Menu.Start();
        // Three wins in chapter 1 do not count, so FastLand shows the advice view instead of
        // starting a flight.
        Menu.Win(1, 0, 1, 2);
        Menu.View<MenuViewHome>().FastLand();
        Assert.Equal("ConsiglioAtterraOra", menu.ActiveMenuView.name);

        menu.LoadView("Home");
        // Chapter 0 missions 0, 1 and 2 make the three wins. FastLand then marks the play box as a
        // fast landing in level1 and shows the Loading panel.
        Menu.Win(0, 0, 1, 2);
        Menu.View<MenuViewHome>().FastLand();
        Assert.True(Master.currentPlayBox.isFastLand);
        Assert.Equal("level1", Master.SelectedSceneName);
        Assert.True(menu.Loading.activeSelf);
    }

    [Fact]
    public void CampaignStartsTheChosenMissionInItsScene()
    {
        Menu.Start();
        Menu.View<MenuViewHome>().Campaign();
        MenuViewCampaign campaign = Menu.View<MenuViewCampaign>();
        // Chapter 5, mission 0 is expected to become play ID 0500 and level EL_Mission0500: two
        // digits for the chapter and two for the mission.
        campaign.SelectChapter(5);
        Assert.Contains("mission0500_title", Menu.Screen());
        campaign.PlayMission(0);
        EngineLoop.Run(3);
        Assert.IsType<EL_Mission0500>(Level.ActiveLevel);
        Assert.True(Master.currentPlayBox.isMission);
        Assert.Equal("0500", Master.currentPlayBox.PlayID);
    }

    [Fact]
    public void ShopListsProductsAndRestoreFindsNothingNewThenGoesBack()
    {
        MenuMaster menu = Menu.Start();
        Menu.View<MenuViewHome>().Shop();
        // Ten frames give the store time to fill the product grid.
        EngineLoop.Run(10);
        MenuViewShopAndMore shop = Menu.View<MenuViewShopAndMore>();
        Assert.Equal(Master.PRODUCT_BASE_STRING + "scenario1", Rows(shop).First());
        // Purchases are copied first, so the test can show that Restore adds nothing and leaves
        // ads on.
        string[] owned = Master.PurchasedItems.ToArray();
        shop.Restore();
        EngineLoop.Run(10);
        Assert.IsType<MenuViewHome>(menu.ActiveMenuView);   // back to the view it came from
        Assert.Equal(owned, Master.PurchasedItems);
        Assert.True(Master.Ads);
    }

    [Fact]
    public void ShopForALockedAircraftPutsItsProductFirstAndOnlyOnce()
    {
        Menu.Start();
        // With R47 shown but not owned, its product must lead the list and not appear again
        // further down.
        Master.ShowedAircraft = "R47";
        Menu.View<MenuViewHome>().AircraftViewOrBy();
        EngineLoop.Run(10);
        string[] rows = Rows(Menu.View<MenuViewShopAndMore>());
        Assert.Equal(Master.PRODUCT_BASE_STRING + "product_47", rows[0]);
        Assert.DoesNotContain(Master.PRODUCT_BASE_STRING + "product_47", rows.Skip(1));
        // ShowedAircraft is static, so it is set back to the default before the next case.
        Master.ShowedAircraft = "R340";

        // Setting the static ProductID before reloading the view is expected to put
        // product_fs_all8 in the first row.
        MenuViewShopAndMore.ProductID = (int)ProductScenarioInformations.STORE_ITEM.PROD_scenario5;   // sold in bundles only
        MenuMaster.instance.LoadView("ShopAndMore");
        EngineLoop.Run(10);
        Assert.Equal(Master.PRODUCT_BASE_STRING + "product_fs_all8", Rows(Menu.View<MenuViewShopAndMore>())[0]);
    }

    [Fact]
    public void RemoveAdsPopupShowsOnItsSchedule()
    {
        Support.Fresh();
        // With repetitions set to "1;3", the first showIfNeeded shows the popup and pauses the
        // game with a time scale of 0. Close sets the time scale back to 1.
        PlayerPrefs.SetString("POPUPNOADS_REPETITIONS", "1;3");
        PopupNoAds popup = new GameObject("PopupNoAds").AddComponent<PopupNoAds>();
        Support.Click("showIfNeeded");              // the host fills the optional callbacks
        Assert.True(popup.popup.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        popup.Close();
        Assert.Equal(1f, Time.timeScale);
        // After that first showing, six calls are expected to return true only on the third and
        // the sixth: once every three calls.
        bool[] shown = Enumerable.Range(0, 6).Select(_ => popup.showIfNeeded()).ToArray();
        Assert.Equal(new[] { false, false, true, false, false, true }, shown);
    }

    [Fact]
    public void MoreGamesListsTheBuiltInGamesLeavingOutInstalledOnes()
    {
        // The installed package list is static, so the finally block empties it again even if an
        // assertion fails.
        DeadMosquito.AndroidGoodies.AndroidUtils.InstalledPackages.Add("it.cyvavan.airfighters");
        try
        {
            Menu.Start();
            Menu.View<MenuViewHome>().Moregames();
            EngineLoop.Run(10);
            MoreBox[] rows = Menu.View<MenuViewShopAndMore>().gridMoreGames.GetComponentsInChildren<MoreBox>();
            Assert.True(rows.Length > 3);
            Assert.DoesNotContain("AIRFIGHTERS", Menu.Screen());
        }
        finally { DeadMosquito.AndroidGoodies.AndroidUtils.InstalledPackages.Clear(); }
    }

    [Fact]
    public void FlightSimulatorPickerSavesThePageAndOpensOnIt()
    {
        MenuMaster menu = Menu.Start();
        Menu.View<MenuViewHome>().FlightSimulator();
        SlideFlightSimulator slide = menu.ActiveMenuView.GetComponentInChildren<SlideFlightSimulator>();
        // A second scenario gives the picker a page to move to. Right Arrow moves there and saves
        // its name under FreeFlightScenario.
        slide.Scenarios.Add(new SlideScenario.Scenario("Second"));
        Input.TapKey(KeyCode.RightArrow);
        EngineLoop.Run(2);
        Assert.Equal("Second", PlayerPrefs.GetString("FreeFlightScenario"));
        // The page is cleared by hand, so reopening the view has to restore page 1 from the saved
        // name.
        slide.page = 0;
        menu.LoadView("Home");
        menu.LoadView("FlightSimulator");
        Assert.Equal(1, slide.page);
    }

    [Fact]
    public void ALanguageButtonSetsTheLanguageEverywhere()
    {
        MenuMaster menu = Menu.Start();
        Menu.View<MenuViewHome>().Settings();
        // The button reacts to OnClick sent as a message, the same way a UI click delivers it.
        menu.ActiveMenuView.transform.Find("italian").gameObject.SendMessage("OnClick");
        Assert.Equal("italian", Master.CurrentLanguage);
        Assert.Equal("italian", Localization.language);
        Assert.Equal("italian", PlayerPrefs.GetString("Language"));
        // Master and Localization are static, so the language is set back to english for later
        // tests.
        Master.CurrentLanguage = Localization.language = "english";
    }

    /// <summary>
    /// Returns the titles of the shop rows in grid order, so the first element is the product
    /// listed at the top.
    /// </summary>
    static string[] Rows(MenuViewShopAndMore shop) =>
        shop.gridShop.GetComponentsInChildren<StoreBox>().Select(b => b.LblTitle.text).ToArray();
}
