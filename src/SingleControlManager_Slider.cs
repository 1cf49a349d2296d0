using UnityEngine;

/// <summary>
/// A cockpit lever: the UISlider on its object, and whether the pilot is holding it.
/// </summary>
[RequireComponent(typeof(UISlider))]
public class SingleControlManager_Slider : SingleControlManager
{
	protected UISlider slider;

	protected bool isCurrentlyPressed;

	protected override void Awake()
	{
		slider = GetComponent<UISlider>();
		base.Awake();
	}

	/// <summary>
	/// A lever shown again is not held: a release while hidden is never told.
	/// </summary>
	protected virtual void OnEnable()
	{
		isCurrentlyPressed = false;
	}

	private void OnPress(bool pressed)
	{
		isCurrentlyPressed = pressed;
	}
}
