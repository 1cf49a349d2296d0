using UnityEngine;

/// <summary>
/// Keyboard and gamepad navigation between buttons: the button selected on up and on down.
/// </summary>
public class UIButtonKeysE : MonoBehaviour {

	public UIButtonKeysE selectOnUp;
	public UIButtonKeysE selectOnDown;
}
