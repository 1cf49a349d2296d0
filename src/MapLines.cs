/*
 * Draws a grid of map lines as child objects, built once in Start from the prefab
 * Menu/<ResourceName> and kept at a steady on-screen thickness. Start asks the active MapManager
 * where each meridian and parallel falls and keeps only those that land within the map. Update
 * then rescales every line whenever RefCamera's orthographic size changes. On a polar map no lines
 * are built and the component disables itself, so Update never runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapLines : MonoBehaviour
{
    public Camera RefCamera;
    protected float lastOrthographicSize;
    public string ResourceName = "mapline";
    /// <summary>
    /// Line thickness in screen pixels; it is turned into a scale on each line together with the
    /// camera's orthographic size.
    /// </summary>
    public float LineWidth = 1f;
    public float SpaceX = 10f;
    public float SpaceY = 10f;
    /// <summary>
    /// Holds the lines placed along x, one per meridian, despite the name; only these get their x
    /// scale thinned.
    /// </summary>
    protected List<Transform> hLines = new List<Transform>();
    protected List<Transform> vLines = new List<Transform>();

    public void Start()
    {
        // Clears lines left from an earlier build before making new ones.
        foreach (Transform child in transform)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
        if (!MapManager.ActiveMapManager.Polar)
        {
            hLines = new List<Transform>();
            // Makes one line per SpaceX degrees starting at -180: with the default of 10 that is
            // FloorToInt(36) = 36 meridians, from -180 to 170.
            for (int i = 0; i < Mathf.FloorToInt(360f / SpaceX); i++)
            {
                // Converts the map-relative offset into Map1 units, then into this object's scale;
                // values outside (-1, 1) fall off the map and are skipped.
                float x_rel = MapManager.ActiveMapManager.CalculateRelativePosition(0f, -180f + i * SpaceX).x / MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.x;
                if (x_rel > -1f && x_rel < 1f)
                {
                    GameObject line = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(string.Format("Menu/{0}", ResourceName)), transform.position + new Vector3(x_rel * transform.lossyScale.x, 0f, 0f), Quaternion.identity));
                    line.transform.parent = transform;
                    // Thickness is orthographicSize * LineWidth / Screen.width, so the line keeps
                    // about the same pixel width as the camera zooms; e.g. size 5, width 1000 and
                    // LineWidth 1 give 0.005.
                    line.transform.localScale = new Vector3(1f / Screen.width * RefCamera.orthographicSize * LineWidth, 1f, 1f);
                    line.GetComponent<Renderer>().enabled = true;
                    hLines.Add(line.transform);
                }
            }
            vLines = new List<Transform>();
            // Builds parallels north of the equator, 0 to 80 degrees with the default SpaceY of
            // 10; the next loop mirrors them to the south.
            for (int j = 0; j < Mathf.FloorToInt(90f / SpaceY); j++)
            {
                float y_rel = MapManager.ActiveMapManager.CalculateRelativePosition(j * SpaceY, 0f).y / MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.y;
                if (y_rel > -1f && y_rel < 1f)
                {
                    GameObject line = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(string.Format("Menu/{0}", ResourceName)), transform.position + new Vector3(0f, y_rel * transform.lossyScale.y, 0f), Quaternion.identity));
                    line.transform.parent = transform;
                    line.transform.localScale = new Vector3(1f, 1f / Screen.height * RefCamera.orthographicSize * LineWidth, 1f);
                    line.GetComponent<Renderer>().enabled = true;
                    vLines.Add(line.transform);
                }
            }
            for (int k = 0; k < Mathf.FloorToInt(90f / SpaceY); k++)
            {
                float y_rel2 = MapManager.ActiveMapManager.CalculateRelativePosition(-(float)k * SpaceY, 0f).y / MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.y;
                if (y_rel2 > -1f && y_rel2 < 1f)
                {
                    GameObject line = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(string.Format("Menu/{0}", ResourceName)), transform.position + new Vector3(0f, y_rel2 * transform.lossyScale.y, 0f), Quaternion.identity));
                    line.transform.parent = transform;
                    line.transform.localScale = new Vector3(1f, 1f / Screen.height * RefCamera.orthographicSize * LineWidth, 1f);
                    line.GetComponent<Renderer>().enabled = true;
                    vLines.Add(line.transform);
                }
            }
            // Enables Update only when the non-polar grid has been built.
            enabled = true;
            return;
        }
        enabled = false;
    }

    private void Update()
    {
        // lastOrthographicSize starts at 0, so the first Update always rescales; after that only
        // zoom changes cause work.
        if (RefCamera.orthographicSize != lastOrthographicSize)
        {
            lastOrthographicSize = RefCamera.orthographicSize;
            foreach (Transform line in hLines)
            {
                line.transform.localScale = new Vector3(1f / Screen.width * RefCamera.orthographicSize * LineWidth, 1f, 1f);
            }
            foreach (Transform line in vLines)
            {
                line.transform.localScale = new Vector3(1f, 1f / Screen.height * RefCamera.orthographicSize * LineWidth, 1f);
            }
        }
    }
}
