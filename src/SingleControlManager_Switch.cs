using UnityEngine;

/// <summary>
/// A two-state switch of the cockpit: a press flips it and acts through the player's controls; a
/// step may set it back without acting. Its lit part shows while it is on.
/// </summary>
public class SingleControlManager_Switch : SingleControlManager
{
	/// <summary>
	/// The switch's on look, shown only while Checked.
	/// </summary>
	public GameObject checkedState;

	private bool isChecked;

	public bool Checked
	{
		get
		{
			return isChecked;
		}
		set
		{
			isChecked = value;
			checkedState.SetActive(value);
		}
	}

	protected override void Awake()
	{
		Checked = isChecked;
		base.Awake();
	}

	protected override void OnClick()
	{
		Checked = !Checked;
		base.OnClick();
	}
}
