/*
 * Map pin that scales with camera orthographic size, capped at ZoomDetailLimit, and sets
 * zoomDetailed once the size is at or below that limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinCity : PinBase
{

    protected override void Update()
    {
        float ZoomScale = Mathf.Min(ZoomDetailLimit, MapManager.ActiveMapManager.GetComponent<Camera>().orthographicSize);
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
