using UnityEngine;

/// <summary>
/// An updater that writes the UILabel on its own object.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class GUI_UpdateEvery_Label : GUI_UpdateEvery
{
	protected UILabel label;

	void Awake()
	{
		label = GetComponent<UILabel>();
	}
}
