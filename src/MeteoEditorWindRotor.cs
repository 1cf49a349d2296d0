/*
 * Turns a wind-direction dial pivot by rotation angles. It reports the resulting direction to the
 * editor after switching it to wind-direction mode.
 */
using UnityEngine;

public class MeteoEditorWindRotor : MonoBehaviour 
{
	public Transform pivot;
	public InGameMeteoEditor editor;

	
	void OnEnable()
	{
		if(Level.ActiveLevel)
		{
			pivot.localEulerAngles = Vector3.back*(180+Level.ActiveLevel.WindWorldDirection);
		}
	}

	void OnRotate(float angle)
	{
		if(editor.currentMode != InGameMeteoEditor.Mode.WindDirection)
		{
			OnClick();
		}
		pivot.localEulerAngles += Vector3.back*angle;
		editor.WindDirectionChange(180-pivot.localEulerAngles.z);
	}

	void OnClick()
	{
		editor.ViewWindDirectionInterface();
	}
}
