using System;
using System.Collections.Generic;
using System.Linq;
using DeadMosquito.AndroidGoodies;
using UnityEngine;

public class MenuViewShopAndMore : MenuView {
    public List<GameObject> Panels;

    public MenuCrossFade CrossFade;

    public UILabel LblAds;

    public GameObject BtnContent;
    public GameObject BtnStore;
    public GameObject BtnMore;

    public GameObject BtnBack;
    
    public static string SourceMenu = string.Empty;
    public static int ProductID = (int)ProductScenarioInformations.STORE_ITEM.HOME;
    public static string ForProductId = string.Empty;
    
    public UIScrollView ScrollViewShop;
    public GameObject gridShop;

    public UIScrollView ScrollViewContent;
    public GameObject gridContent;

    public UIScrollView ScrollViewMoreGames;
    public GameObject gridMoreGames;

    
    protected GameObject ActivePanel;
    private GameObject nextPanel;

    public static MenuViewShopAndMore instance;

    public const int CONTENT_PANEL = 0;
    public const int SHOP_PANEL = 1;
    public const int OTHER_GAMES = 2;
    public static int TargetPanel = CONTENT_PANEL;


    public GameObject ButtonRestore;

    public override void InitView() {
        instance = this;

        iAD.HideBannerIfNeeded();

        // Panels created here get the names that Content(), Store() and More() look up, in the
        // order of CONTENT_PANEL, SHOP_PANEL and OTHER_GAMES.
        if (Panels.Count == 0) foreach (string panel in new[] { "Content", "Store", "Moregames" }) {
            Panels.Add(new GameObject(panel));
            Panels[Panels.Count - 1].transform.SetParent(transform, false);
        }
        CrossFade.Target = gameObject;

        foreach (var item in Panels) {
            item.SetActive(false);
        }

        // TargetPanel indexes Panels directly, so it must be 0 to Count-1. Because it is static,
        // it keeps its value for the next opening.
        ActivePanel = Panels[TargetPanel];
        ActivePanel.SetActive(true);

        List<GameObject> children = new List<GameObject>();
        if (TargetPanel == SHOP_PANEL) {
            FirstControlFocus = BtnStore;
            // Children are copied to a list first so the grid's transform is not changed while it
            // is being enumerated.
            foreach (Transform child in gridShop.transform) children.Add(child.gameObject);
            foreach (GameObject go in children) NGUITools.Destroy(go);
            // Invoke finds the method by name, so renaming reposShop or reposMoreGames breaks the
            // call without a compile error.
            Invoke("reposShop", 0.1f);
        } else if (TargetPanel == OTHER_GAMES) {
            FirstControlFocus = BtnMore;
            foreach (Transform child in gridShop.transform) children.Add(child.gameObject);
            foreach (GameObject go in children) NGUITools.Destroy(go);
            Invoke("reposMoreGames", 0.1f);
        }

        base.InitView();

        ButtonRestore.SetActive(false);
        LblAds.enabled = Master.Ads;

        // The more-games grid is emptied on every opening. checkMoreGames only refreshes the cache
        // for a later rebuild.
        children = new List<GameObject>();
        foreach (Transform child in gridMoreGames.transform) children.Add(child.gameObject);
        foreach (GameObject go in children) NGUITools.Destroy(go);

        StartCoroutine(checkMoreGames());
    }

    private void addSpace(string scenario, int color) {
        GameObject go = NGUITools.AddChild(gridShop.gameObject, (GameObject)Resources.Load("Menu/StoreItemSpace"));
        go.GetComponent<StoreSpace>().LoadItem(scenario, color);
    }

    private void addProduct(string scenario) {
        // An item counts as purchased when PurchasedItems holds its full id, the product prefix
        // plus the scenario name. That choice picks the "Purchased" prefab and the flag passed to
        // LoadItem.
        bool purchased = !(Master.PurchasedItems.Where<string>(a => a.Equals("it.cyvavan.extremelandings." + scenario)).FirstOrDefault() == null);
        GameObject go = NGUITools.AddChild(gridShop.gameObject, (GameObject)Resources.Load("Menu/StoreItem" + (purchased ? "Purchased" : string.Empty)));
        go.GetComponent<StoreBox>().LoadItem(scenario, purchased);

        // Chains up/down key navigation between the previous row and this one. last is not cleared
        // between rebuilds.
        if (last != null) {
            go.GetComponentInChildren<UIButtonKeysE>().selectOnUp = last;
            last.selectOnDown = go.GetComponentInChildren<UIButtonKeysE>();
        }

        last = go.GetComponentInChildren<UIButtonKeysE>();
    }

    private UIButtonKeysE last;

    public class ShopOrder {
        public delegate bool showif();
        public int isMainForProductId;
        public string product;
        public int tire;
        public int order;
        public int isMainAlsoForProductId;
        public showif showifdelegate;

        public ShopOrder(string _prd, int t, int o, int mp, showif si, int mpo=-1) {
            this.product = _prd;
            this.tire = t;
            this.order = o;
            this.isMainForProductId = mp;
            this.showifdelegate = si;
            this.isMainAlsoForProductId = mpo;
        }

        /// <summary>
        /// Scores an entry for the descending sorts: 10000 if it contains the current product, plus
        /// tire * 100, plus order. Example: "scenario1_2_3_4" (tire 7, order 10) scores 710, or
        /// 10710 when it contains the product. Tire outweighs order only while every order stays
        /// below 100.
        /// </summary>
        public int OrderPointForProductId(int productID) {
            int ret = 0;
            if (this.Contains(MenuViewShopAndMore.ProductID)) {
                ret += 1000*10;
            }
            ret += this.tire * 100;
            ret += this.order;
            return ret;
        }

        /// <summary>
        /// Zero and negative ids never match, which also keeps them from indexing the table. An id
        /// at or past the table's length throws.
        /// </summary>
        public bool Contains(int productID) {
            if (productID <= 0) {
                return false;
            }
            return ProductScenarioInformations.StoreItemsThatContainsProductId[productID].Contains<string>(this.product);
        }
    }

    private void reposShop() {
        // Rebuilding the list ends any restore in progress.
        StoreManager.isRestoring = false;

        // The range test runs first, so a special STORE_ITEM value lying inside 1..Length-1 would
        // take the table's first name instead of its own label. The label goes to analytics and,
        // when no main entry exists, into the header text.
        if (ProductID >= 1 && ProductID < ProductScenarioInformations.StoreItemsThatContainsProductId.Length) {
            ForProductId = ProductScenarioInformations.StoreItemsThatContainsProductId[ProductID][0];
        } else if (ProductID == (int)ProductScenarioInformations.STORE_ITEM.HOME) {
            ForProductId = "Home";
        } else if (ProductID == (int)ProductScenarioInformations.STORE_ITEM.FREE_FLYING) {
            ForProductId = "Landnow";
        } else if (ProductID == (int)ProductScenarioInformations.STORE_ITEM.AUTO_SHOW) {
            ForProductId = "PopupNoAds";
        } else {
            ForProductId = "Unknow";
        }
        RAnalytics.DesignEvents("SHOP", "View", ForProductId);
        
        List<ShopOrder> sos = new List<ShopOrder>();
        sos.Add(new ShopOrder("scenario1", 2, 1, (int)ProductScenarioInformations.STORE_ITEM.PROD_scenario1, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_scenario1); }));
        sos.Add(new ShopOrder("scenario2", 3, 2, (int)ProductScenarioInformations.STORE_ITEM.PROD_scenario2, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_scenario2); }));
        sos.Add(new ShopOrder("scenario3", 3, 3, (int)ProductScenarioInformations.STORE_ITEM.PROD_scenario3, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_scenario3); }));
        sos.Add(new ShopOrder("scenario4", 3, 4, (int)ProductScenarioInformations.STORE_ITEM.PROD_scenario4, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_scenario4); }));
        sos.Add(new ShopOrder("scenario6", 3, 6, (int)ProductScenarioInformations.STORE_ITEM.PROD_scenario6, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_scenario6); }, (int)ProductScenarioInformations.STORE_ITEM.PROD_RED_STAR));
        sos.Add(new ShopOrder("scenario7", 3, 7, (int)ProductScenarioInformations.STORE_ITEM.PROD_scenario7, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_scenario7); }, (int)ProductScenarioInformations.STORE_ITEM.PROD_FLIR));
        sos.Add(new ShopOrder("product8", 3, 8, (int)ProductScenarioInformations.STORE_ITEM.PROD_product8, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_product8); }, (int)ProductScenarioInformations.STORE_ITEM.PROD_AUTOPILOT));
        sos.Add(new ShopOrder("product9", 3, 9, (int)ProductScenarioInformations.STORE_ITEM.PROD_product9, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_product9); }, (int)ProductScenarioInformations.STORE_ITEM.PROD_INSTRUMENTS_HUD));
        // Bundles stay on offer only while fewer than two of their four parts are bought; the
        // eight-part bundle below allows up to two.
        sos.Add(new ShopOrder("scenario1_2_3_4", 7, 10, -1, () => { return ProductScenarioInformations.countPurchasedOf(new int[] { 1, 2, 3, 4 }) < 2; }));
        sos.Add(new ShopOrder(ProductScenarioInformations.PRODUCT6_7_8_9, 8, 11, -1, () => { return ProductScenarioInformations.countPurchasedOf(new int[] { 6, 7, 8, 9 }) < 2; }));
        sos.Add(new ShopOrder("product1_2_3_4_6_7_8_9", 12, 12, -1, () => { return ProductScenarioInformations.countPurchasedOf(new int[] { 1, 2, 3, 4, 6, 7, 8, 9 }) < 3; }));
        sos.Add(new ShopOrder("product_fs", 6, 8+5, (int)ProductScenarioInformations.STORE_ITEM.PROD_FS, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_FS); }));
        sos.Add(new ShopOrder("product_fs_all8", 9+11, 14, -1, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_FS); }));

        sos.Add(new ShopOrder("product_380", 3, 15, (int)ProductScenarioInformations.STORE_ITEM.PROD_380, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_380); }));
        sos.Add(new ShopOrder("product_138", 3, 16, (int)ProductScenarioInformations.STORE_ITEM.PROD_138, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_138); }));
        sos.Add(new ShopOrder("product_47", 3, 17, (int)ProductScenarioInformations.STORE_ITEM.PROD_47, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_47); }));
        sos.Add(new ShopOrder("product_77", 3, 18, (int)ProductScenarioInformations.STORE_ITEM.PROD_77, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_77); }));
        sos.Add(new ShopOrder("product_320", 3, 19, (int)ProductScenarioInformations.STORE_ITEM.PROD_320, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_320); }));
        sos.Add(new ShopOrder("product_57", 3, 20, (int)ProductScenarioInformations.STORE_ITEM.PROD_57, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_57); }));
        sos.Add(new ShopOrder("product_30", 3, 21, (int)ProductScenarioInformations.STORE_ITEM.PROD_30, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_30); }));
        sos.Add(new ShopOrder("product_f18", 3, 22, (int)ProductScenarioInformations.STORE_ITEM.PROD_F18, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_F18); }));
        sos.Add(new ShopOrder("product_r600", 3, 23, (int)ProductScenarioInformations.STORE_ITEM.PROD_R600, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_R600); }));
        sos.Add(new ShopOrder("product_50", 3, 24, (int)ProductScenarioInformations.STORE_ITEM.PROD_50, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_50); }));
        sos.Add(new ShopOrder("product_r71", 3, 25, (int)ProductScenarioInformations.STORE_ITEM.PROD_R71, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_R71); }));
        sos.Add(new ShopOrder("product_87", 3, 26, (int)ProductScenarioInformations.STORE_ITEM.PROD_87, () => { return !ProductScenarioInformations.isProductPurchased((int)ProductScenarioInformations.STORE_ITEM.PROD_87); }));

        bool first = true;

        StoreBox.UpdateLocalization();

        if (ProductID == (int)ProductScenarioInformations.STORE_ITEM.AUTO_SHOW) {
            // AUTO_SHOW ranks by tire first and order second, highest first. "product_fs_all8"
            // (tire 20, order 14) scores 20014 and leads, ahead of "product1_2_3_4_6_7_8_9" at
            // 12012.
            sos = sos.OrderByDescending<ShopOrder, int>(a => a.tire * 1000 + a.order).ToList();
            foreach (var sh in sos) {
                if (sh.showifdelegate())
                    addProduct(sh.product);
            }
        } else if (ProductID == (int)ProductScenarioInformations.STORE_ITEM.FREE_FLYING) {
            // Every name here must match a product in sos exactly. An unmatched name adds null to
            // allScenario, and the sort below then dereferences it.
            string[] fly = {"scenario1",
                "scenario2",
                "scenario3",
                "scenario4",
                "scenario6",
                "scenario7",
                "product8",
                "product9",
                "scenario1_2_3_4",
                ProductScenarioInformations.PRODUCT6_7_8_9,
                "product1_2_3_4_6_7_8_9"
            };
            List<ShopOrder> allScenario = new List<ShopOrder>();
            foreach (string item in fly) {
                allScenario.Add(sos.Where(a => a.product.Equals(item)).FirstOrDefault());
            }
            allScenario = allScenario.OrderByDescending<ShopOrder, int>(a => a.OrderPointForProductId(ProductID)).ToList();
            foreach (var sh in allScenario) {
                if (sh.showifdelegate()) {
                    addProduct(sh.product);
                }
                // Entries are removed whether they are shown or not, so the later "other offers"
                // pass never repeats a scenario.
                sos.Remove(sh);
            }
            first = true;
            sos = sos.OrderByDescending<ShopOrder, int>(a => a.OrderPointForProductId(ProductID)).ToList();
            foreach (var sh in sos) {
                if (sh.showifdelegate()) {
                    // first makes each header appear once, before the first visible entry. A
                    // section with nothing visible gets no header.
                    if (first) {
                        first = false;
                        addSpace(Localization.Get("shop_other_offer"), 1);
                    }
                    addProduct(sh.product);
                }
            }
        } else if (ProductID == (int)ProductScenarioInformations.STORE_ITEM.HOME) {
            foreach (var sh in sos) {
                if (sh.showifdelegate()) {
                    addProduct(sh.product);
                }
            }
        } else {
            // Only the first entry whose main or also-main id equals ProductID leads the list. It
            // is removed from sos even when its show test hides it.
            ShopOrder mainByProductId = sos.Where(a => a.isMainForProductId == ProductID || a.isMainAlsoForProductId == ProductID).FirstOrDefault();
            if (mainByProductId != null) {
                sos.Remove(mainByProductId);
                if (mainByProductId.showifdelegate()) {
                    addProduct(mainByProductId.product);
                }
            }

            first = true;
            // Entries that contain the product come next, under one header naming the main entry,
            // or naming ForProductId when there is no main entry. Removing them keeps them out of
            // the last pass.
            List<ShopOrder> orderedList = sos.Where(a => a.Contains(ProductID)).OrderByDescending<ShopOrder, int>(a => a.OrderPointForProductId(ProductID)).ToList<ShopOrder>();
            foreach (var sh in orderedList) {
                sos.Remove(sh);
                if (sh.showifdelegate()) {
                    if (first) {
                        addSpace(string.Format(Localization.Get("shop_other_offer_product"), Localization.Get(string.Format("it.cyvavan.extremelandings.{0}", mainByProductId != null ? mainByProductId.product : ForProductId))), 0);
                        first = false;
                    }
                    addProduct(sh.product);
                }
            }
            first = true;
            sos = sos.OrderByDescending<ShopOrder, int>(a => a.OrderPointForProductId(ProductID)).ToList();
            foreach (var sh in sos) {
                if (sh.showifdelegate()) {
                    if (first) {
                        first = false;
                        addSpace(Localization.Get("shop_other_offer"), 1);
                    }
                    addProduct(sh.product);
                }
            }
        }

        first = true;
        // Purchased items come last, in PurchasedItems order. Ids with no matching StoreItem are
        // skipped and add no header.
        foreach (string item in Master.PurchasedItems) {
            StoreItem storeItem = Master.StoreItems.Where<StoreItem>(a => a.FullProductID.Equals(item)).FirstOrDefault();
            if (storeItem != null) {
                if (first) {
                    first = false;
                    addSpace(Localization.Get("shop_purchased"), 2);
                }
                addProduct(storeItem.ShortID);
            }
        }
        // The bottom row's down key leads to BtnMore. This relies on at least one row having been
        // added, so that last is set.
        last.selectOnDown = BtnMore.GetComponent<UIButtonKeysE>();

        gridShop.GetComponent<UIGridCustom>().Reposition();

        ScrollViewShop.ResetPosition();
    }

    public void Content() {
        nextPanel = Panels.First(a => a.name == "Content");
        CrossFade.CrossFade();
    }

    public void Store() {
        nextPanel = Panels.First(a => a.name == "Store");
        CrossFade.CrossFade();
    }

    public void More() {
        nextPanel = Panels.First(a => a.name == "Moregames");
        CrossFade.CrossFade();
    }

    /// <summary>
    /// Hides the old panel and shows nextPanel. Store rebuilds the shop; any other panel, Content
    /// included, rebuilds the more-games list.
    /// </summary>
    private void CrossFadeMiddle() {
        if (ActivePanel != null) ActivePanel.SetActive(false);

        ActivePanel = nextPanel;
        if (ActivePanel != null) {
            ActivePanel.SetActive(true);
            if (ActivePanel.name == "Store") {
                List<GameObject> children = new List<GameObject>();
                foreach (Transform child in gridShop.transform) children.Add(child.gameObject);
                foreach (GameObject go in children) NGUITools.Destroy(go);
                Invoke("reposShop", 0.1f);
            } else {
                List<GameObject> children = new List<GameObject>();
                foreach (Transform child in gridMoreGames.transform) children.Add(child.gameObject);
                foreach (GameObject go in children) NGUITools.Destroy(go);
                Invoke("reposMoreGames", 0.1f);
            }
        }
    }

    public void Back() {
        // From free flying, Back starts the fast-land level saved in "fastland_selectedlevel"
        // (default 0) instead of returning to a menu.
        if (ProductID == (int)ProductScenarioInformations.STORE_ITEM.FREE_FLYING) {
            int selectedLevel = PlayerPrefs.GetInt("fastland_selectedlevel", 0);
            Master.currentPlayBox = PlayBox.GetFastLand(selectedLevel);
            Master.AutoStartNext = false;
            Master.SelectedSceneName = "level1";
            Master.ActiveMenu = "Home";
            MenuMaster.instance.Loading.SetActive(true);
            MenuMaster.instance.Loading.SendMessage("FadeIn");
        } else {
            // An empty SourceMenu falls back to Home.
            if (string.IsNullOrEmpty(SourceMenu)) {
                MenuMaster.instance.LoadView("Home");
            } else {
                MenuMaster.instance.LoadView(SourceMenu);
            }
        }
    }

    /// <summary>
    /// Downloads the more-games list for this market and edition and caches it in PlayerPrefs
    /// "moregames". Rows already built are not redrawn; the new text is used the next time
    /// reposMoreGames runs.
    /// </summary>
    private System.Collections.IEnumerator checkMoreGames() {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            string moreGamesUrl=string.Empty;
            string moregames = PlayerPrefs.GetString("moregames", string.Empty);
            if (Master.LiteVersion) {
                moreGamesUrl = String.Format("https://services.studio.example/el/more_{0}.txt", Master.Market.ToString().ToLower());
            } else {
                moreGamesUrl = String.Format("https://services.studio.example/el/more_pro_{0}.txt", Master.Market.ToString().ToLower());
            }
            WWW w = new WWW(moreGamesUrl);
            float duration = 0;
            // The 30-second limit adds up Time.deltaTime, which is scaled time. It stretches when
            // timeScale is below 1 and never expires at 0.
            while (!w.isDone && duration < 30 && w.error == null) {
                duration += Time.deltaTime;
                yield return 0;
            }
            if (w.error != null || duration >= 30) {
                Debug.Log(w.error);
            } else {
                // PlayerPrefs is written only when the text has changed.
                if (w.text != moregames) {
                    PlayerPrefs.SetString("moregames", w.text);
                    Debug.LogFormat("moregames: {0}", w.text);
                }
            }
            w.Dispose();
        } else {
            Debug.Log("NetworkReachability.NotReachable");
        }
    }

    private void reposMoreGames() {
        Debug.Log("reposMoreGames");

        RAnalytics.DesignEvents("MAINMORE", "View");

        // Seeding lastItem with BtnMore makes the first row's up key lead to it. CreateGameItem
        // dereferences lastItem, so BtnMore needs a UIButtonKeysE.
        lastItem = null;
        if (BtnMore != null) lastItem = BtnMore.GetComponent<UIButtonKeysE>();

        string url = "http://www.studio.example";

        string moregames = PlayerPrefs.GetString("moregames", string.Empty);
        Debug.LogFormat("string.IsNullOrEmpty(moregames) = {0}", string.IsNullOrEmpty(moregames));
        // With no cached list, a built-in list is shown. Each link is chosen by Master.Market,
        // with a web page as the default.
        if (string.IsNullOrEmpty(moregames)) {
            switch (Master.Market) {
                case eMarket.MAC: url = "https://itunes.apple.com/us/app/airfighters-cyvavan/id1222634603"; break;
                case eMarket.APPLE: url = "https://itunes.apple.com/us/app/airfighters-cyvavan/id792650358"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.airfighters"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.airfighterspro"; break;
                default: url = "http://www.studio.example/air-fighters/"; break;
            }
            CreateGameItem("af_128", "AIRFIGHTERS", "The most advanced fighter plane flight simulator.", url);

            switch (Master.Market) {
                case eMarket.APPLE: url = "https://itunes.apple.com/app/id1221492111"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.panlite"; break;
                default: url = "http://www.studio.example/pan-frecce-tricolori/"; break;
            }
            CreateGameItem("PAN_ICONA_128_8", "PAN - Frecce tricolori", "Fly like a real pilot on the Italian aerobatic team FRECCE TRICOLORI (TRICOLOR ARROWS)!", url);

            switch (Master.Market) {
                case eMarket.APPLE: url = "https://itunes.apple.com/app/id1095625957"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.blues"; break;
                case eMarket.WIN: url = "https://www.microsoft.com/it-IT/store/p/blue-angels-ready-break/9nblggh532kx"; break;
                default: url = "http://www.studio.example/blueangels/"; break;
            }
            CreateGameItem("ba_128", "Blue Angels - Aerobatic SIM", "Become part of the BLUE ANGELS TEAM: try the aerobatic simulator licensed by the U.S. Navy!", url);

            switch (Master.Market) {
                case eMarket.APPLE: url = "https://itunes.apple.com/app/marina-militare-italian-navy/id1112608887"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.marinamilitare"; break;
                default: url = "http://www.studio.example/marinamilitare/"; break;
            }
            CreateGameItem("mm_128", "ITALIAN NAVY SIM", "Interact in real scenarios with real aircraft, helicopters and ships of the Italian Navy.", url);

            switch (Master.Market) {
                case eMarket.MAC: url = "https://itunes.apple.com/app/id958958797"; break;
                case eMarket.APPLE: url = "https://itunes.apple.com/app/id930022736"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.helicopter"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.helicopter"; break;
                default: url = "http://www.studio.example/games#HS_PRO"; break;
            }
            CreateGameItem("hs_128", "Helicopter Sim - Hellfire Squadron", "Join HELLFIRE SQUADRON and launch the attack on the most modern deadly threats.", url);

            switch (Master.Market) {
                case eMarket.MAC: url = "https://itunes.apple.com/app/id893080397"; break;
                case eMarket.APPLE: url = "https://itunes.apple.com/app/id890389212"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.f18carrierlandingii"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.f18carrierlandingii"; break;
                case eMarket.WIN: url = "https://www.microsoft.com/it-it/store/p/f18-carrier-landing/9wzdncrds9sh"; break;
                default: url = "http://www.studio.example/carrierlandings/"; break;
            }
            CreateGameItem("f18ii_128", "Carrier Landing II", "The most advanced aircraft carrier landing system ever created.", url);

            switch (Master.Market) {
                case eMarket.MAC: url = "http://itunes.apple.com/app/historical-landings/id638728858"; break;
                case eMarket.APPLE: url = "http://itunes.apple.com/app/historical-landings/id638728858"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.historicallandings"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.historicallandings"; break;
                default: url = "http://www.studio.example/games#HL"; break;
            }
            CreateGameItem("hl_128", "HISTORICAL LANDINGS", "Immerse yourself in the WWII historical scenarios.", url);

            switch (Master.Market) {
                case eMarket.MAC: url = "http://itunes.apple.com/app/hms-destroyer-lite/id512723564"; break;
                case eMarket.APPLE: url = "http://itunes.apple.com/app/hms-destroyer-lite/id512723564"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.hmsdestroyerlite"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.hmsdestroyerlite"; break;
                default: url = "http://www.studio.example/games#BSD"; break;
            }
            CreateGameItem("hms_128", "Battleship Destroyer", "Gyroscopic 3D naval warfare simulator.", url);
        } else {
            // Cached format is one game per line, with fields split by ';' as icon, title,
            // description and link. Empty fields are dropped before counting, so "a;;b;c" yields
            // three fields and the line is skipped. Fields past the fourth are ignored.
            foreach (string line in moregames.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)) {
                string[] fields = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length > 3) {
                    Debug.LogFormat("{0}\t\t{1}\t\t{2}\t\t{3}", fields[0], fields[1], fields[2], fields[3]);
                    CreateGameItem(fields[0], fields[1], fields[2], fields[3]);
                }
            }
        }

        // The last row's down key leads to BtnBack, and BtnBack's up key leads back to it.
        if (lastItem != null) lastItem.selectOnDown = BtnBack.GetComponent<UIButtonKeysE>();
        if (BtnBack != null) BtnBack.GetComponent<UIButtonKeysE>().selectOnUp = lastItem;

        if (gridMoreGames != null) gridMoreGames.GetComponent<UIGrid>().Reposition();
        ScrollViewMoreGames.ResetPosition();


    }

    // The last button of the more-games list: each new item links below it.
    private UIButtonKeysE lastItem;

    private void CreateGameItem(string iconName, string title, string description, string url) {

        // Only a Play Store details link yields a package id. Any other link passes through
        // unchanged as the id to check.
        string bundleId = url.Replace("https://play.google.com/store/apps/details?id=", string.Empty);
        
        // Games that are already installed get no row.
        if (!IsCyvavanAppInstalled(bundleId)) {
            GameObject go = NGUITools.AddChild(gridMoreGames.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
            go.GetComponent<MoreBox>().LoadItem(iconName, title, description, url);
            // Passing true includes inactive children, so the key component is found even when it
            // is disabled.
            go.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = lastItem;
            lastItem.selectOnDown = go.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            lastItem = go.GetComponentsInChildren<UIButtonKeysE>(true)[0];
        }
    }

    /// <summary>
    /// BundleIds holds groups of ids. If bundleId is in a group, any installed id of that group
    /// counts. Otherwise only bundleId itself is checked and a warning is logged. Both searches
    /// stop at the first hit.
    /// </summary>
    private bool IsCyvavanAppInstalled(string bundleId) {

        string[] allBundleIdsForAppSameAsInUrlIfFound = null;
        bool foundAppWithUrl = false;
        for (int i = 0; !foundAppWithUrl && i < CyvavanApps.BundleIds.Length; ++i) {
            for (int j = 0; !foundAppWithUrl && j < CyvavanApps.BundleIds[i].Length; ++j) {
                if (bundleId == CyvavanApps.BundleIds[i][j]) {
                    allBundleIdsForAppSameAsInUrlIfFound = CyvavanApps.BundleIds[i];
                    foundAppWithUrl = true;
                }
            }
        }

        bool ret = false;
        if (foundAppWithUrl) {
            for (int i = 0; !ret && i < allBundleIdsForAppSameAsInUrlIfFound.Length; ++i) {
                ret |= AndroidUtils.IsPackageInstalled(allBundleIdsForAppSameAsInUrlIfFound[i]);
                if (ret) {
                    Debug.LogFormat("{0} already installed", allBundleIdsForAppSameAsInUrlIfFound[i]);
                }
            }
        } else {
            Debug.LogWarningFormat("bundleId \"{0}\" not contained in cyvavanAppBundleIds. Fix the bundleId or add it to the array cyvavanAppBundleIds!", bundleId);
            ret = AndroidUtils.IsPackageInstalled(bundleId);
        }
        return ret;
    }

    /// <summary>
    /// Back runs right after the restore is requested, without waiting for its result.
    /// </summary>
    public void Restore() {
        RAnalytics.DesignEvents("SETTINGS", "System", "RestorePurchase");
        StoreManager.instance.Restore();
        Back();
    }
}
