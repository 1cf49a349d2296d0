using System.Linq;

/// <summary>
/// What each product of the shop is, and which store items unlock it. A product id (STORE_ITEM
/// value) is also the row of StoreItemsThatContainsProductId.
/// </summary>
public class ProductScenarioInformations
{
	/// <summary>
	/// Products and the places the shop is opened from. Positive values are products and index
	/// StoreItemsThatContainsProductId, so they run without gaps; a scenario product has the number
	/// of its scenario (the campaign chapter whose missions have scenarioIndex = number - 1).
	/// HOME, FREE_FLYING (Land Now) and AUTO_SHOW (the no-ads popup) are where the shop was opened.
	/// </summary>
	public enum STORE_ITEM
	{
		AUTO_SHOW = -2,
		FREE_FLYING = -1,
		HOME = 0,
		PROD_scenario1 = 1,
		PROD_scenario2 = 2,
		PROD_scenario3 = 3,
		PROD_scenario4 = 4,
		PROD_scenario5 = 5,
		PROD_scenario6 = 6,
		PROD_scenario7 = 7,
		PROD_product8 = 8,
		PROD_product9 = 9,
		PROD_FS = 10,
		PROD_380 = 11,
		PROD_138 = 12,
		PROD_47 = 13,
		PROD_77 = 14,
		PROD_320 = 15,
		PROD_57 = 16,
		PROD_30 = 17,
		PROD_F18 = 18,
		PROD_R600 = 19,
		PROD_50 = 20,
		PROD_R71 = 21,
		PROD_87 = 22,
		PROD_RED_STAR = 23,
		PROD_FLIR = 24,
		PROD_AUTOPILOT = 25,
		PROD_INSTRUMENTS_HUD = 26
	}

	public const string PRODUCT6_7_8_9 = "product6_7_8_9";

	/// <summary>
	/// Row = product id: the short ids of the store items that unlock that product, the item sold
	/// for it alone first (the shop's main offer for the product), then the bundles that contain
	/// it. Row 0 (HOME) is not a product and is empty.
	/// PROD_RED_STAR, PROD_FLIR, PROD_AUTOPILOT and PROD_INSTRUMENTS_HUD are the aircraft of
	/// scenario6, scenario7, product8 and product9 (RU145, RN123, RBJ30, OG60), so their rows also
	/// hold the flight simulator items that list those aircraft. Scenario 5 is the flight
	/// simulator: its row and PROD_FS hold the same flight simulator items.
	/// </summary>
	public static string[][] StoreItemsThatContainsProductId = new string[][]
	{
		/* HOME */ new string[0],
		/* 1 */ new string[] { "scenario1", "scenario1_2", "scenario1_2_3_4", "product1_2_3_4_6_7_8_9" },
		/* 2 */ new string[] { "scenario2", "scenario1_2", "scenario2_3_4", "scenario1_2_3_4", "product1_2_3_4_6_7_8_9" },
		/* 3 */ new string[] { "scenario3", "scenario3_4", "scenario2_3_4", "scenario1_2_3_4", "product1_2_3_4_6_7_8_9" },
		/* 4 */ new string[] { "scenario4", "scenario3_4", "scenario2_3_4", "scenario1_2_3_4", "product1_2_3_4_6_7_8_9" },
		/* 5 */ new string[] { "scenario5", "product_fs", "product_fs_all8", "product_fs_380" },
		/* 6 */ new string[] { "scenario6", "scenario6_7", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9" },
		/* 7 */ new string[] { "scenario7", "scenario6_7", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9" },
		/* 8 */ new string[] { "product8", "product8_9", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9" },
		/* 9 */ new string[] { "product9", "product8_9", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9" },
		/* FS */ new string[] { "product_fs", "product_fs_all8", "scenario5", "product_fs_380" },
		/* 380 */ new string[] { "product_380", "product_fs_all8", "product_fs_380" },
		/* 138 */ new string[] { "product_138", "product_fs_all8", "product_fs_380" },
		/* 47 */ new string[] { "product_47", "product_fs_all8" },
		/* 77 */ new string[] { "product_77", "product_fs_all8" },
		/* 320 */ new string[] { "product_320" },
		/* 57 */ new string[] { "product_57" },
		/* 30 */ new string[] { "product_30" },
		/* F18 */ new string[] { "product_f18" },
		/* R600 */ new string[] { "product_r600" },
		/* 50 */ new string[] { "product_50" },
		/* R71 */ new string[] { "product_r71" },
		/* 87 */ new string[] { "product_87" },
		/* RED_STAR */ new string[] { "scenario6", "scenario6_7", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "scenario5", "product_fs_380" },
		/* FLIR */ new string[] { "scenario7", "scenario6_7", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "scenario5", "product_fs_380" },
		/* AUTOPILOT */ new string[] { "product8", "product8_9", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "scenario5", "product_fs_380" },
		/* INSTRUMENTS_HUD */ new string[] { "product9", "product8_9", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "scenario5", "product_fs_380" }
	};

	/// <summary>
	/// The campaign chapters in order, each given by the scenario product that unlocks it. Chapter
	/// i holds the missions of scenarioIndex (product - 1): 0, 1, 2, 3, 5, 6 (there is no scenario
	/// 4 chapter; scenario5 is the flight simulator).
	/// </summary>
	public static STORE_ITEM[] getCampaignInformations()
	{
		return new STORE_ITEM[]
		{
			STORE_ITEM.PROD_scenario1,
			STORE_ITEM.PROD_scenario2,
			STORE_ITEM.PROD_scenario3,
			STORE_ITEM.PROD_scenario4,
			STORE_ITEM.PROD_scenario6,
			STORE_ITEM.PROD_scenario7
		};
	}

	/// <summary>
	/// True when any store item of the product's row is purchased (Master.UnlockAll unlocks every
	/// product). An id outside the table is never purchased.
	/// </summary>
	public static bool isProductPurchased(int id)
	{
		if (Master.UnlockAll)
		{
			return true;
		}
		if (id < 0 || id >= StoreItemsThatContainsProductId.Length)
		{
			return false;
		}

		foreach (string shortId in StoreItemsThatContainsProductId[id])
		{
			if (isStoreItemPurchased(shortId))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// How many of the given products are purchased.
	/// </summary>
	public static int countPurchasedOf(int[] ids)
	{
		int count = 0;
		foreach (int id in ids)
		{
			if (isProductPurchased(id)) count++;
		}
		return count;
	}

	/// <summary>
	/// Uses the item's refreshed state (a bundle that includes it counts); a short id that is not
	/// in the catalogue is looked up in Master.PurchasedItems directly.
	/// </summary>
	private static bool isStoreItemPurchased(string shortId)
	{
		if (Master.StoreItems != null)
		{
			StoreItem item = Master.StoreItems.FirstOrDefault(a => a.ShortID == shortId);
			if (item != null)
			{
				return item.isPurchased;
			}
		}
		return Master.PurchasedItems != null && Master.PurchasedItems.Contains(Master.PRODUCT_BASE_STRING + shortId);
	}
}
