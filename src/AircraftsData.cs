using System;
using System.Collections.Generic;

/// <summary>
/// The aircraft of the game by code, and whether the player may fly them.
/// </summary>
public class AircraftsData
{
	public class AircraftData
	{
		/// <summary>
		/// A new aircraft is not marked as used when a save is created or updated, so the menu can
		/// still present it as new.
		/// </summary>
		public bool isNew;
		/// <summary>
		/// The product (ProductScenarioInformations.STORE_ITEM value) whose shop page sells it.
		/// </summary>
		public int productId;

		public AircraftData(bool isNew, ProductScenarioInformations.STORE_ITEM productId)
		{
			this.isNew = isNew;
			this.productId = (int)productId;
		}
	}

	/// <summary>
	/// The code that needs no purchase.
	/// </summary>
	private const string FREE_AIRCRAFT = "R340";

	public static Dictionary<string, AircraftData> Aircraft = new Dictionary<string, AircraftData>()
	{
		{ "R340", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.HOME) },
		{ "RU145", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_RED_STAR) },
		{ "RN123", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_FLIR) },
		{ "RBJ30", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_AUTOPILOT) },
		{ "OG60", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_INSTRUMENTS_HUD) },
		{ "R380", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_380) },
		{ "R138", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_138) },
		{ "R47", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_47) },
		{ "R77", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_77) },
		{ "R320", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_320) },
		{ "R57", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_57) },
		{ "R30", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_30) },
		{ "F18", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_F18) },
		{ "R600", new AircraftData(false, ProductScenarioInformations.STORE_ITEM.PROD_R600) },
		// The last aircraft added to the shop.
		{ "R50", new AircraftData(true, ProductScenarioInformations.STORE_ITEM.PROD_50) },
		{ "R71", new AircraftData(true, ProductScenarioInformations.STORE_ITEM.PROD_R71) },
		{ "R87", new AircraftData(true, ProductScenarioInformations.STORE_ITEM.PROD_87) }
	};

	/// <summary>
	/// R340 is always available, Master.UnlockAll unlocks everything; any other aircraft needs a
	/// purchased store item (or a purchased bundle including one) that lists it among its aircraft.
	/// In the full version every product is in Master.PurchasedItems, so all are purchased.
	/// </summary>
	public static bool isAircraftPurchased(string code)
	{
		if (code == FREE_AIRCRAFT || Master.UnlockAll)
		{
			return true;
		}
		if (Master.StoreItems == null)
		{
			return false;
		}

		foreach (StoreItem item in Master.StoreItems)
		{
			if (item.isPurchased && Array.IndexOf(item.AircraftIDs, code) >= 0)
			{
				return true;
			}
		}
		return false;
	}
}
