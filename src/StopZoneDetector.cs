/*
 * Sets static flags when an object named "NoseTrigger" enters this trigger collider, recording
 * this zone's tag and instance; leaving clears only the inside flag. Show and Hide toggle the
 * listed renderers.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class StopZoneDetector : MonoBehaviour {

	
	public GameObject SourceObject;
    public static bool aircraftIsInside;
    /// <summary>
    /// Empty until the first entry, then holds the tag of the most recently entered zone.
    /// </summary>
    public static string currentZoneTag = string.Empty;
    public static StopZoneDetector zoneDetector;
    public Renderer[] renderes;
    [Tooltip("Quando l'aereo sarà con il 'NoseTrigger' all'interno di questa aerea, la variabile statica StopZoneDetector.currentZoneTag sarà valorizzata con questo valore")]
    public string zoneTag = "StopZone";

    public void Hide()
    {
        foreach(Renderer r in renderes)
        {
            r.enabled = false;
        }
        
    }
    public void Show()
    {
        foreach (Renderer r in renderes)
        {
            r.enabled = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        
        // Match is by exact, case-sensitive object name.
        if (other.gameObject.name.Equals("NoseTrigger"))
        {
            
            currentZoneTag = zoneTag;
            aircraftIsInside = true;
            zoneDetector = this;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals("NoseTrigger"))
        {
           
            // Tag and detector keep their values, still naming the last zone entered.
            aircraftIsInside = false;
        }
    }
}
