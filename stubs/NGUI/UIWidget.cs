// Stand-in for the NGUI UI kit: the base widget (size and colour). Not NGUI's code.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get => mColor; set => mColor = value; }
    public int width { get => mWidth; set => mWidth = Mathf.Max(value, 2); }
    public int height { get => mHeight; set => mHeight = Mathf.Max(value, 2); }
}
