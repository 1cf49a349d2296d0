/*
 * Loads a high-detail terrain zone over several frames and converts between geographic coordinates
 * and local world positions. LoadWorld reads the current zone from RW_WorldManager, resets the
 * load state and computes metres per degree. Update then instantiates one terrain part per frame.
 * After the last part it loads the elements prefab, spawns clouds, marks the zone loaded and
 * reports completion. While loaded, FixedUpdate turns the active aircraft's position back into
 * latitude and longitude, and Unload destroys what was spawned and deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class RW_TerrainManagerHD : MonoBehaviour
{
    public GameObject HDTerrain;
    public GameObject HDElements;

    [HideInInspector]
    public string TerrainHDName = string.Empty;
    [HideInInspector]
    public bool Loaded;
    [HideInInspector]
    public bool IsLoading;

    [HideInInspector]
    public float Latitude;
    [HideInInspector]
    public float Longitude;
    [HideInInspector]
    public int Parts;

    List<GameObject> HDTerrains = new List<GameObject>();

    [HideInInspector]
    public float m_per_deg_lat;
    [HideInInspector]
    public float m_per_deg_lon;

    public Transform CloudsTransform;

    IUpdateProgress updateProgress;

    /// <summary>
    /// Zero-based number of the next terrain part; asset names use index+1 with two digits, so
    /// index 0 loads "Terrain01".
    /// </summary>
    int index = 0;

    public void LoadWorld(IUpdateProgress updateProgress = null)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        index = 0;
        Loaded = false;
        IsLoading = true;
        HDTerrains = new List<GameObject>();

        TerrainHDName = RW_WorldManager.instance.CurrentZoneHD.ID;
        Latitude = RW_WorldManager.instance.CurrentZoneHD.Latitude;
        Longitude = RW_WorldManager.instance.CurrentZoneHD.Longitude;
        Parts = RW_WorldManager.instance.CurrentZoneHD.Parts;

        this.updateProgress = updateProgress;

        // Metres per degree of latitude from a cosine series in latitude; at latitude 0 this gives
        // 111132.95 - 559.822 + 1.175 ≈ 110574 m.
        m_per_deg_lat = 111132.95f - 559.822f * Mathf.Cos(2f * Latitude * Mathf.Deg2Rad) + 1.175f * Mathf.Cos(4f * Latitude * Mathf.Deg2Rad);
        // Longitude spacing shrinks with cos(latitude); at 60° it is half of 111132.95, about
        // 55566 m.
        m_per_deg_lon = 111132.95f * Mathf.Cos(Latitude * Mathf.Deg2Rad);

        Resources.UnloadUnusedAssets();

        Debug.Log("LoadWorldHD " + TerrainHDName);
    }

    public void Unload()
    {
        Loaded = false;
        foreach (GameObject gameObject in HDTerrains)
            GameObject.Destroy(gameObject);

        foreach (Transform child in CloudsTransform)
            GameObject.Destroy(child.gameObject);

        // Only the first child of HDElements is destroyed; each completed load in Update parents
        // one Elements instance there.
        if (HDElements.transform.childCount > 0) Destroy(HDElements.transform.GetChild(0).gameObject);

        gameObject.SetActive(false);
    }

    void Update()
    {
        if (IsLoading)
        {
            // At most one part is loaded per frame. A missing part is skipped but still advances
            // index and progress, so with Parts = 4 progress reports 0.25, 0.5, 0.75 and 1. With
            // Parts = 0 the first frame goes straight to the elements step.
            if (index < Parts)
            {                
                Object asset = Resources.Load(string.Format("rworld/HD/{0}/Terrain{1:00}", TerrainHDName, index + 1));
                if (asset != null)
                {
                    GameObject asset_obj = (GameObject)Instantiate(asset);
                    asset_obj.transform.parent = HDTerrain.transform;
                    HDTerrains.Add(asset_obj);
                }
                index++;

                if (updateProgress != null)
                    updateProgress.UpdateProgress((float)index / Parts);
            }
            else
            {
                Object asset = Resources.Load(string.Format("rworld/HD/{0}/Elements", TerrainHDName));
                if (asset != null)
                {
                    GameObject asset_obj = (GameObject)Instantiate(asset);
                    asset_obj.transform.parent = HDElements.transform;

                    // Each TargetTag in the elements prefab hands its object name and transform to
                    // RW_Main.LoadAdditionalObjecs.
                    TargetTag[] targets = asset_obj.GetComponentsInChildren<TargetTag>();
                    for (int i = 0; i < targets.Length; i++)
                    {
                        TargetTag target = targets[i];
                        RW_Main.LoadAdditionalObjecs(target.name, target.transform);
                    }
                }

                // Clouds from an earlier load are cleared first so repeated loads do not pile them
                // up.
                foreach (Transform child in CloudsTransform)
                    GameObject.Destroy(child.gameObject);

                // Random.Range with ints excludes the maximum, and the loop below runs lastCloudIndex+1
                // times. With density 0.5 this makes 51 to 100 clouds.
                int lastCloudIndex = Random.Range(Mathf.RoundToInt(RW_WeatherSet.instance.CloudsDensity * 100), Mathf.RoundToInt(RW_WeatherSet.instance.CloudsDensity * 200));
                for (int i = 0; i <= lastCloudIndex; i++)
                {
                    // Clouds are scattered uniformly over a 125000 m square centred on
                    // CloudsTransform, at its height.
                    float offset_X = Random.Range(-1f, 1f) * 62500f;
                    float offset_Z = Random.Range(-1f, 1f) * 62500f;

                    GameObject asset_clouds = (GameObject)Instantiate(Resources.Load(QualitySet.cloudResource), CloudsTransform.position + new Vector3(offset_X, 0, offset_Z), Quaternion.identity);
                    asset_clouds.transform.parent = CloudsTransform;
                }
                
                Resources.UnloadUnusedAssets();

                // Setting Loaded lets FixedUpdate start writing the aircraft's coordinates on its
                // next step.
                IsLoading = false;
                Loaded = true;                

                RW_WorldManager.instance.Repos();
                RW_SkyDome.instance.refreshSkyboxCube();

                if (updateProgress != null)
                    updateProgress.Completed();
            }
        }
    }

    void FixedUpdate()
    {
        if (!Master.Replay && Loaded)
        {
            // This inverts WorldPositionFromCoords: z maps to latitude and x to longitude,
            // measured from the zone origin. It is skipped during replay.
            float Lat = Latitude + Level.ActiveLevel.ActiveAircraft.transform.position.z / m_per_deg_lat;
            float Lon = Longitude + Level.ActiveLevel.ActiveAircraft.transform.position.x / m_per_deg_lon;

            RW_WorldManager.instance.CurrentLatitude = Lat;
            RW_WorldManager.instance.CurrentLongitude = Lon;
        }
    }

    /// <summary>
    /// This is a flat projection around the zone origin and needs the scale factors set by
    /// LoadWorld. At latitude 0, a point 0.01° north gives z ≈ 1105.7 m.
    /// </summary>
    public Vector3 WorldPositionFromCoords(float Latitude, float Longitude)
    {
        float x = (Longitude - this.Longitude) * m_per_deg_lon;
        float z = (Latitude - this.Latitude) * m_per_deg_lat;
        float y = 0;

        return new Vector3(x, y, z);
    }

    public Vector3 WorldPositionFromCoords(float Latitude, float Longitude, float Altitude)
    {
        Vector3 result = WorldPositionFromCoords(Latitude, Longitude);
        // Altitude is used directly as the y coordinate.
        return new Vector3(result.x, Altitude, result.z);
    }
}
