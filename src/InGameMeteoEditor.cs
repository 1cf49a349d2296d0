using UnityEngine;

/// <summary>
/// The weather editor shown in flight: preset buttons (MeteoEditorSelectMeteo), the wind force
/// dial (MeteoEditorWindForceRotor) and the wind direction needle (MeteoEditorWindRotor). Each
/// sets the level's wind; the mode says which control is being used.
/// </summary>
public class InGameMeteoEditor : MonoBehaviour
{
	public enum Mode
	{
		Meteo,
		WindForce,
		WindDirection
	}

	public Mode currentMode = Mode.Meteo;

	/// <summary>
	/// Wind of each preset, knots: calm, light, moderate, strong (a full dial).
	/// </summary>
	private static readonly float[] meteoWindForces = new float[] { 0f, 10f, 20f, 30f };

	/// <summary>
	/// The preset's wind force; the direction stays.
	/// </summary>
	public void SelectMeteoIndex(int index)
	{
		currentMode = Mode.Meteo;
		Level.ActiveLevel.UpdateWindSetting(meteoWindForces[index], Level.ActiveLevel.WindWorldDirection);
	}

	public void ViewWindForceInterface()
	{
		currentMode = Mode.WindForce;
	}

	public void ViewWindDirectionInterface()
	{
		currentMode = Mode.WindDirection;
	}

	/// <summary>
	/// The dial's share, 0..1, is 0..30 knots.
	/// </summary>
	public void WindForceChange(float amount)
	{
		Level.ActiveLevel.UpdateWindSetting(amount * 30f, Level.ActiveLevel.WindWorldDirection);
	}

	/// <summary>
	/// Degrees; the level keeps the direction within 0..360, so -90 is 270.
	/// </summary>
	public void WindDirectionChange(float direction)
	{
		Level.ActiveLevel.UpdateWindSetting(Level.ActiveLevel.WindForce, direction);
	}
}
