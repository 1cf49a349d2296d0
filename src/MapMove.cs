using UnityEngine;

/// <summary>
/// The world map being moved: Map1 is the map itself, reaching from -1 to 1 of its scale around
/// its centre.
/// </summary>
public class MapMove : MonoBehaviour
{
	public GameObject Map1;
}
