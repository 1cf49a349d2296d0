/// <summary>
/// Extends ObjectFrame with a single boolean, fumo, for simulated aircraft frames.
/// </summary>
public class ObjectFrameAircraftSimulate : ObjectFrame
{
	public bool fumo;
}
