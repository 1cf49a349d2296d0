/*
 * Places the camera above the active aircraft, pushed along its forward axis, and turns it to face
 * the aircraft every frame.
 */
using UnityEngine;
using Rewired;

public class AircraftCameraRoll : AircraftCamera
{
    float height;
    float forwardOffset;
    public float angleFactor = 80;

    public override void Init()
    {
        base.Init();
        height = base.startPosition.y;
        forwardOffset = base.startPosition.z;
    }

    public override void Update()
    {
        // The camera stays put until a child is attached.
        if (transform.childCount == 0)
        {
            return;
        }

        this.transform.position = Level.ActiveLevel.ActiveAircraft.transform.position + Vector3.up * height + Level.ActiveLevel.ActiveAircraft.transform.forward * forwardOffset;
        this.transform.LookAt(Level.ActiveLevel.ActiveAircraft.transform);
    }
}
