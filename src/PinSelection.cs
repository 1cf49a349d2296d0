/*
 * Pin whose scale follows camera orthographic size, clamped between ZoomDetailUpLimit and
 * ZoomDetailLimit.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinSelection : PinBase
{
    public float ZoomDetailUpLimit = 0.02f;

    protected override void Update()
    {
        // Example: a size of 0.01 against the default floor of 0.02 gives a scale of 0.02, so the
        // pin stops shrinking there.
        float ZoomScale = Mathf.Max(Mathf.Min(ZoomDetailLimit, MapManager.ActiveMapManager.GetComponent<Camera>().orthographicSize), ZoomDetailUpLimit);
        Main.transform.localScale = new Vector3(ZoomScale, ZoomScale, 1);

        if (MapManager.ActiveMapManager.GetComponent<Camera>().orthographicSize > ZoomDetailLimit)
        {
            zoomDetailed = false;
        }
        else
        {
            zoomDetailed = true;
        }

    }
}
