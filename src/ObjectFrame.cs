/*
 * Holds one replay snapshot: position, Euler rotation and an events string that starts empty.
 */
using UnityEngine;

public class ObjectFrame
{

    public Vector3 Position;
    public Vector3 EulerAngles;
    public string Events = string.Empty;
}
