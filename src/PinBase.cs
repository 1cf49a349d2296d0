using UnityEngine;

/// <summary>
/// A pin on the world map. Main is its drawing, scaled with the map camera's orthographic size so
/// it keeps its size on screen; at or below ZoomDetailLimit the map is zoomed in enough for the
/// pin's details (title and description).
/// </summary>
public class PinBase : MonoBehaviour
{
    public MapPin MapPin;

    public GameObject Main;
    public GameObject Title;
    public GameObject Description;

    public float ZoomDetailLimit = 0.5f;

    protected bool zoomDetailed = false;

    protected virtual void Update()
    {
        float ZoomScale = MapManager.ActiveMapManager.GetComponent<Camera>().orthographicSize;
        Main.transform.localScale = new Vector3(ZoomScale, ZoomScale, 1);

        zoomDetailed = ZoomScale <= ZoomDetailLimit;
    }
}
