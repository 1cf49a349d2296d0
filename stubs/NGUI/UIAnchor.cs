// Stand-in for the NGUI UI kit: anchors (the offset the game moves; nothing is laid out). Not NGUI's code.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Vector2 relativePixelOffset = Vector2.zero;
}
