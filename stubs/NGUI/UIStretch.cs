// Stand-in for the NGUI UI kit: stretching (the size the game sets; nothing is laid out). Not NGUI's code.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
    public Vector2 initialSize = Vector2.one;
}
