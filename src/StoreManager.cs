using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The billing side of the shop. There is no store to reach in this build: a restore asks it,
/// finds nothing owned beyond what Master.PurchasedItems already holds, and leaves the purchases
/// as they are.
/// </summary>
public class StoreManager
{
	public static StoreManager instance;

	/// <summary>
	/// True while a restore is running; the shop clears it when it rebuilds its list.
	/// </summary>
	public static bool isRestoring = false;

	private List<StoreItem> items;

	/// <summary>
	/// The newest manager becomes instance. Every item is refreshed here, once the whole catalogue
	/// (bundles included) exists.
	/// </summary>
	public StoreManager(List<StoreItem> storeItems)
	{
		items = storeItems ?? new List<StoreItem>();
		instance = this;

		RefreshItems();
	}

	/// <summary>
	/// Asks the store for the products this user owns. The store owns nothing for this build, so
	/// nothing is added: the items are only refreshed from Master.PurchasedItems.
	/// </summary>
	public void Restore()
	{
		isRestoring = true;
		Debug.Log("StoreManager: restore asked the store for owned products");

		int owned = 0;
		RefreshItems();
		foreach (StoreItem item in items)
		{
			if (item.isPurchased) owned++;
		}

		Debug.LogFormat("StoreManager: restore done, nothing new found ({0} of {1} products already owned)", owned, items.Count);
		isRestoring = false;
	}

	private void RefreshItems()
	{
		foreach (StoreItem item in items)
		{
			item.RefreshDownloadableContentState();
		}
	}
}
