/*
 * Drives a circular wind-force dial. Rotation angles build up a 0–360 amount, which is shown as
 * the sprite's fill and sent to the editor as a 0–1 fraction.
 */
using UnityEngine;

public class MeteoEditorWindForceRotor : MonoBehaviour 
{
	public UISprite sprite;
	public InGameMeteoEditor editor;
	float amount;


	void OnEnable()
	{
		if(Level.ActiveLevel)
		{
			amount = Level.ActiveLevel.WindForce/30 * 360;
		    sprite.fillAmount = Level.ActiveLevel.WindForce/30;
		}
	}

	void OnRotate(float angle)
	{
		// Turning the dial first switches the editor to wind-force mode if it is in another mode.
		if(editor.currentMode != InGameMeteoEditor.Mode.WindForce)
		{
			OnClick();
		}
		
		// The clamp stops the dial from wrapping. For example, 350 plus 20 gives 360, so the
		// editor receives 1.
		amount = Mathf.Clamp(amount+angle, 0, 360);
		sprite.fillAmount = amount/360;
		editor.WindForceChange(amount/360);
	}

	void OnClick()
	{
		editor.ViewWindForceInterface();
	}
}
