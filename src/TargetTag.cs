using UnityEngine;

/// <summary>
/// Names a place of the world (an airport, a carrier): a landing on a collider below it is a landing
/// in that place (Aircraft.AtterratoIn).
/// </summary>
public class TargetTag : MonoBehaviour
{
	public string Name;
}
