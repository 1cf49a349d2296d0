// Stand-in for the NGUI UI kit: atlas sprites (name and fill). Not NGUI's code.
using System.Globalization;
using UnityEngine;

public class UISprite : UIWidget, IScreenText
{
    [SerializeField] protected string mSpriteName = string.Empty;
    [SerializeField] protected float mFillAmount = 1f;

    public string spriteName { get => mSpriteName; set => mSpriteName = value ?? string.Empty; }
    public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }

    public string ScreenText => mFillAmount < 1f
        ? mSpriteName + " fill " + mFillAmount.ToString("0.00", CultureInfo.InvariantCulture)
        : mSpriteName;
}
