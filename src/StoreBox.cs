using UnityEngine;

/// <summary>
/// One product row of the shop: its title and, in the price box, the store's price, or that it is
/// already purchased. The billing of this build gives no price, so an unpurchased row's price box
/// stays empty.
/// </summary>
public class StoreBox : MonoBehaviour {

	public UILabel LblTitle;
	public PriceBoxScript PriceBox;

	/// <summary>
	/// The text every purchased row shows, read again by UpdateLocalization before a list is built.
	/// </summary>
	static string purchasedText = string.Empty;

	public static void UpdateLocalization() {
		purchasedText = Localization.Get("shop_purchased");
	}

	/// <summary>
	/// The title is the localization of the full product id, as the shop's own headings use it.
	/// </summary>
	public void LoadItem(string shortId, bool purchased) {
		LblTitle.text = Localization.Get(Master.PRODUCT_BASE_STRING + shortId);
		PriceBox.Init(purchased ? purchasedText : string.Empty);
	}
}
