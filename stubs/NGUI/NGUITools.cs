// Stand-in for the NGUI UI kit: helper functions (adding and destroying children). Not NGUI's code.
using UnityEngine;

public static class NGUITools
{
    private static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    // A copy of the prefab under parent, keeping the prefab's name, at the parent's origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (!prefab) return AddChild(parent);
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (!parent) return;
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    // Taken out of its parent at once, so a grid repositioned in the same frame no longer counts it.
    public static void Destroy(Object obj)
    {
        if (!obj) return;
        if (obj is GameObject go) go.transform.SetParent(null, false);
        Object.Destroy(obj);
    }
}
