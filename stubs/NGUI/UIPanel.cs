// Stand-in for the NGUI UI kit: panels (alpha of their widgets). Not NGUI's code.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] protected float mAlpha = 1f;

    public float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
}
