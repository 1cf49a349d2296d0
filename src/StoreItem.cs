using System.Collections.Generic;

/// <summary>
/// One product of the shop catalogue built by Master.LoadStoreItems. Its store id is
/// Master.PRODUCT_BASE_STRING + ShortID, the form kept in Master.PurchasedItems.
/// </summary>
public class StoreItem
{
	public string ShortID;
	public string Type;
	public bool HasAssetBundle;
	public string VersionCode;
	public string Bundle;
	/// <summary>
	/// Aircraft codes this product unlocks (may be empty, never null).
	/// </summary>
	public string[] AircraftIDs;
	/// <summary>
	/// Short ids of the other items a bundle contains; empty for a single item.
	/// </summary>
	public string[] IncludedShortIDs;

	/// <summary>
	/// Set by RefreshDownloadableContentState. It is not recomputed on its own, so after
	/// Master.PurchasedItems changes every item must be refreshed (StoreManager does it when it is
	/// made and after a restore; Master.ResetPrefs does it too).
	/// </summary>
	public bool isPurchased;

	public StoreItem(string shortId, string type, bool hasAssetBundle, string versionCode, string bundle, string[] aircraftIds, string[] includedShortIds)
	{
		ShortID = shortId;
		Type = type;
		HasAssetBundle = hasAssetBundle;
		VersionCode = versionCode;
		Bundle = bundle;
		AircraftIDs = aircraftIds ?? new string[0];
		IncludedShortIDs = includedShortIds ?? new string[0];

		// Bundles listed later in the catalogue are not known yet here; the StoreManager made
		// after the catalogue refreshes every item again.
		RefreshDownloadableContentState();
	}

	public string FullProductID
	{
		get
		{
			return Master.PRODUCT_BASE_STRING + ShortID;
		}
	}

	/// <summary>
	/// Purchased when its own store id is in Master.PurchasedItems, or when a purchased bundle of
	/// Master.StoreItems lists this item among its included items.
	/// </summary>
	public void RefreshDownloadableContentState()
	{
		isPurchased = isOwned(FullProductID);
		if (isPurchased || Master.StoreItems == null)
		{
			return;
		}

		foreach (StoreItem bundle in Master.StoreItems)
		{
			if (bundle != this && isOwned(bundle.FullProductID) && System.Array.IndexOf(bundle.IncludedShortIDs, ShortID) >= 0)
			{
				isPurchased = true;
				return;
			}
		}
	}

	private static bool isOwned(string fullProductId)
	{
		List<string> purchased = Master.PurchasedItems;
		return purchased != null && purchased.Contains(fullProductId);
	}
}
