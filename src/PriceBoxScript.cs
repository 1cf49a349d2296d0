/*
 * Shows a shop price in one of three layouts by toggling which labels and the discount badge are
 * visible and filling in their text. Each Init overload sets every visibility flag itself, so
 * calling any overload after another fully replaces the previous layout.
 */
using UnityEngine;

public class PriceBoxScript : MonoBehaviour
{
    [SerializeField] private GameObject discountPercentageBox;
    [SerializeField] private UILabel discountPercentageLabel;
    [SerializeField] private UILabel priceLabel;
    [SerializeField] private UILabel discountedPriceLabel;
    [SerializeField] private UILabel notDiscountedPriceLabel;

    /// <summary>
    /// Plain layout: the badge and both discount price labels are hidden, leaving only the single
    /// price.
    /// </summary>
    public void Init(string price)
    {
        discountPercentageBox.SetActive(false);
        priceLabel.gameObject.SetActive(true);
        discountedPriceLabel.gameObject.SetActive(false);
        notDiscountedPriceLabel.gameObject.SetActive(false);

        priceLabel.text = price;
    }

    public void Init(int discountPercentage, string discountedPrice, string notDiscountedPrice)
    {
        discountPercentageBox.SetActive(true);
        priceLabel.gameObject.SetActive(false);
        discountedPriceLabel.gameObject.SetActive(true);
        notDiscountedPriceLabel.gameObject.SetActive(true);

        // The "#0" format always prints at least one digit, so 25 becomes "-25%" and 0 becomes
        // "-0%".
        discountPercentageLabel.text = $"-{discountPercentage:#0}%";
        discountedPriceLabel.text = discountedPrice;
        notDiscountedPriceLabel.text = notDiscountedPrice;
    }

    /// <summary>
    /// Badge-only layout: the discounted price goes into the plain price label, and no
    /// struck-through original price is shown.
    /// </summary>
    public void Init(int discountPercentage, string discountedPrice)
    {
        discountPercentageBox.SetActive(true);
        priceLabel.gameObject.SetActive(true);
        discountedPriceLabel.gameObject.SetActive(false);
        notDiscountedPriceLabel.gameObject.SetActive(false);

        discountPercentageLabel.text = $"-{discountPercentage:#0}%";
        priceLabel.text = discountedPrice;
    }
}
