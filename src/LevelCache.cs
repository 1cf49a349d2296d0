/*
 * Hands out scene objects from the prebuilt cachedObjects array by exact name. If no unclaimed
 * match exists, it loads and instantiates a Resources asset instead. GetInstance and
 * GetPreInstalledControls claim a match by adding it to usedObjects, so later lookups skip it,
 * while GetCopy clones an unclaimed match without claiming it. FlushCache destroys every cached
 * object that was never claimed. Awake publishes the component through the static instance, so
 * callers need it to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelCache : MonoBehaviour {

    public static LevelCache instance;
	
	public GameObject[] cachedObjects;

    List<GameObject> usedObjects = new List<GameObject>();

    private void Awake(){
        instance = this;
    }
	
	public GameObject GetInstance(string shortName, string resourcePath) {
		return GetInstance(shortName, resourcePath, Vector3.zero, Quaternion.identity);
	}

    public void FlushCache()
    {
        string usedNames = string.Empty;
        foreach (var c in usedObjects)
        {
            usedNames += "\nUsed:" + c.gameObject.name;
        }
        Debug.Log("BEGIN FLUSH CACHE:"+usedNames);
        foreach (var go in cachedObjects)
        {
            // Destroyed entries stay in the array but compare equal to null under Unity's
            // overload, so later lookups pass over them.
            if (go != null && usedObjects.IndexOf(go) == -1)
            {
                Destroy(go);
            }
        }
        Debug.Log("END FLUSH CACHE");
    }
	
	public GameObject GetInstance(string shortName, string resourcePath, Vector3 position, Quaternion rotation) {
        Debug.Log(string.Format("Try get {0}, {1}",shortName, resourcePath));
		foreach (GameObject g in cachedObjects) {
			if (g != null && usedObjects.IndexOf(g) == -1 && g.name.Equals(shortName)) {
				usedObjects.Add(g);
				g.transform.position = position;
				g.transform.rotation = rotation;
				return g;
			}
		}
		// Objects loaded here are not recorded in usedObjects or cachedObjects, so FlushCache
		// never touches them.
		UnityEngine.Object obj = Resources.Load(resourcePath);
		if (obj != null) {
			return GameObject.Instantiate(obj, position, rotation) as GameObject;
		}
		return null;
	}

	public GameObject GetCopy(string shortName, string resourcePath) {
		return GetCopy(shortName, resourcePath, Vector3.zero, Quaternion.identity);
	}
	
	public GameObject GetCopy(string shortName, string resourcePath, Vector3 position, Quaternion rotation) {        
		foreach (GameObject g in cachedObjects) {
			if (g != null && g.name.Equals(shortName) && usedObjects.IndexOf(g) == -1) {
				// The cached original itself is moved to the requested pose before it is cloned.
				g.transform.position = position;
				g.transform.rotation = rotation;
				return GameObject.Instantiate(g, position, rotation) as GameObject;
			}
		}
		UnityEngine.Object obj = Resources.Load(resourcePath);
		if (obj == null) {
			Debug.LogError("resourcePath:"+resourcePath+" Non trovato!");
			return null;
		}
		return GameObject.Instantiate(obj, position, rotation) as GameObject;


	}	

	public GameObject GetPreInstalledControls(string shortName) {
        foreach (GameObject g in cachedObjects)
        {
            if (g != null && g.name.Equals(shortName) && usedObjects.IndexOf(g) == -1)
            {
				usedObjects.Add(g);
                return g;
            }
        }
        // Unlike the other lookups, this has no Resources fallback and returns null when nothing
        // unclaimed matches.
        return null;
	}

}
