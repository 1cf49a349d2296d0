using UnityEngine;

/// <summary>
/// While a path is being recorded, the slalom gates let the nose through without counting it.
/// </summary>
public class PathRecorder : MonoBehaviour
{
    public static bool recordActive = false;
}
