/*
 * A plain data holder that pairs a Transform with a velocity vector.
 */
using UnityEngine;

public class ReplayCameraDynamicTarget
{
	public Transform target;

	public Vector3 velocity;
}
