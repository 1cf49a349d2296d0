/// <summary>
/// Cloud cover, from none to a closed layer (few, scattered, broken, overcast as in weather reports).
/// </summary>
public enum RW_CloudType
{
	None,
	Few,
	Scattered,
	Broken,
	Overcast
}
