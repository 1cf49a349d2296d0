/// <summary>
/// Adds engine values to ObjectFrame, using Engine's nested state and noise types.
/// </summary>
public class ObjectFrameEngine : ObjectFrame
{
	public Engine.EngineState state;

	public float efficency;

	public string effectName;

	public Engine.EngineNoiseData noise;

	public float currentRotation;

	public bool GearBroken;
}
