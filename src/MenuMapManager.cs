/*
 * Shows an airport's name and places a pin on a square world-map texture, with an optional zoom-in
 * animation. initFromAirport converts the airport's longitude and latitude into fractions of the
 * map size. It then either jumps straight to the zoomed layout or starts animMap, which grows and
 * pans the map over mapZoomTime real seconds. The pin is repositioned at every step from the same
 * fractions and the texture's current size and offset.
 */
using System.Collections;
using UnityEngine;

public class MenuMapManager : MonoBehaviour
{
    public UIWidget pin;
    public UIWidget texture;
    public UILabelWriter airportTitle;
    public float mapSizeStart = 450f;
    public float mapSizeEnd = 1200f;
    public float mapZoomTime = 1f;

    private float longitudeNormalized;
    private float latitudeNormalized;
    private float pinMargin;

    public void initFromAirport(string ScenarioName, RW_Airport airport, bool animated)
    {
        if (string.IsNullOrEmpty(ScenarioName))
        {
            airportTitle.setText(airport.Name, animated);
        }
        else
        {
            airportTitle.setText(ScenarioName + " - " + airport.Name, animated);
        }
        // Longitude as a fraction of the map width, measured from the map's centre: 90 degrees
        // gives 0.25.
        longitudeNormalized = airport.Longitude / 360f;
        float s = Mathf.Sin(airport.Latitude * Mathf.Deg2Rad);
        // Mercator latitude, ln((1+s)/(1-s)) / 4π, which the outer -(0.5 - m) + 0.5 leaves
        // unchanged; 45 degrees gives ln(5.83)/12.57 ≈ 0.14.
        latitudeNormalized = -(0.5f - Mathf.Log((1f + s) / (1f - s)) / 12.5663710f) + 0.5f;
        if (animated)
        {
            texture.width = (int)mapSizeStart;
            texture.height = (int)mapSizeStart;
            texture.transform.localPosition = Vector3.zero;
            pin.transform.localPosition = new Vector3(longitudeNormalized * texture.width, latitudeNormalized * texture.height + pinMargin, 0f) + texture.transform.localPosition;
            // Started by name so StopCoroutine("animMap") can cancel a zoom still running.
            StopCoroutine("animMap");
            StartCoroutine("animMap");
            return;
        }
        StopCoroutine("animMap");
        texture.width = (int)mapSizeEnd;
        texture.height = (int)mapSizeEnd;
        // Pans the map so the airport moves toward the centre, limited to 30% of the width and 23%
        // of the height; e.g. longitude 180 asks for -600 on a 1200 map and is clamped to -360.
        float x = Mathf.Clamp(-longitudeNormalized * mapSizeEnd, -mapSizeEnd * 0.3f, mapSizeEnd * 0.3f);
        float y = Mathf.Clamp(-latitudeNormalized * mapSizeEnd, -mapSizeEnd * 0.23f, mapSizeEnd * 0.23f);
        texture.transform.localPosition = new Vector3(x, y, 0f);
        pin.transform.localPosition = new Vector3(longitudeNormalized * texture.width, latitudeNormalized * texture.height + pinMargin, 0f) + texture.transform.localPosition;
    }

    private IEnumerator animMap()
    {
        float time = Time.realtimeSinceStartup;
        float basePos = 0f;
        while (basePos < 1f)
        {
            // Progress from 0 to 1 in real time, clamped so the loop ends exactly at 1.
            basePos = Mathf.Clamp01((Time.realtimeSinceStartup - time) / mapZoomTime);
            float pos = Mathf.SmoothStep(0f, 1f, basePos);
            float zoom = Mathf.Lerp(mapSizeStart, mapSizeEnd, pos);
            texture.width = (int)zoom;
            texture.height = (int)zoom;
            // The pan uses SmoothStep of the already smoothed progress, so it lags behind the zoom
            // early on and catches up at the end.
            float x = Mathf.Clamp(-longitudeNormalized * zoom * Mathf.SmoothStep(0f, 1f, pos), -zoom * 0.3f, zoom * 0.3f);
            float y = Mathf.Clamp(-latitudeNormalized * zoom * Mathf.SmoothStep(0f, 1f, pos), -zoom * 0.23f, zoom * 0.23f);
            texture.transform.localPosition = new Vector3(x, y, 0f);
            pin.transform.localPosition = new Vector3(longitudeNormalized * texture.width, latitudeNormalized * texture.height + pinMargin, 0f) + texture.transform.localPosition;
            // Gives about 30 updates a second.
            yield return new WaitForSeconds(0.0333333351f);
        }
        yield return null;
    }
}
