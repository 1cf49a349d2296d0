/// <summary>
/// Flight state of the aircraft (Aircraft.Stato): in flight, taking off, touching down on land or
/// water, rolling on the ground or at rest on a base or hangar, floating at sea, exploded.
/// </summary>
public enum eAereoState
{
	INVOLO,
	DECOLLO,
	ATTERRAGGIO,
	AMMARAGGIO,
	ATERRA,
	ATTERRATOBASE,
	ATTERRATOHANGAR,
	INMARE,
	ESPLOSO
}
