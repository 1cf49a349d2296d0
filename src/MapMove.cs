using UnityEngine;

/// <summary>
/// The world map being moved: Map1 is the map itself, whose scale is the map's half size.
/// </summary>
public class MapMove : MonoBehaviour
{
	public GameObject Map1;
}
