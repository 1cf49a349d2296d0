/// <summary>
/// Landing gear state: up, down and locked, moving either way, or down but not locked (a damaged
/// leg).
/// </summary>
public enum eGearState
{
	UP,
	DOWN,
	TOUP,
	TODOWN,
	UNLOCK
}
