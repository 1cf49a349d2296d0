// Stand-in for the NGUI UI kit: text labels. Not NGUI's code.
using UnityEngine;

public class UILabel : UIWidget, IScreenText
{
    [SerializeField] protected string mText = string.Empty;

    public string text { get => mText; set => mText = value ?? string.Empty; }

    // No font is measured here: the whole text is taken as fitting the label.
    public bool Wrap(string text, out string final) { final = text ?? string.Empty; return true; }

    public string ScreenText => mText;
}
