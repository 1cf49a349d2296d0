// Stand-in for the NGUI UI kit: grids laying out their children in cells. Not NGUI's code.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    public bool hideInactive = true;

    // Puts the children, in hierarchy order, one per cell along a row (NGUI's default grid: cells 200 wide, one line).
    public virtual void Reposition()
    {
        int x = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (hideInactive && !t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(200f * x++, 0f, t.localPosition.z);
        }
    }
}
