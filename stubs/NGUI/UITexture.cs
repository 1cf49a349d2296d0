// Stand-in for the NGUI UI kit: a widget showing one texture. Not NGUI's code.
using UnityEngine;

public class UITexture : UIWidget, IScreenText
{
    [SerializeField] protected Texture texture;

    public Texture mainTexture { get => texture; set => texture = value; }

    public string ScreenText => texture ? texture.name : string.Empty;
}
