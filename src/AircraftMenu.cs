/*
 * Spins this object about the world vertical axis at 30 degrees per second.
 */
using UnityEngine;

public class AircraftMenu : MonoBehaviour {

	void Update () {
        transform.Rotate(0, 30 * Time.deltaTime, 0, Space.World);
	}
}
