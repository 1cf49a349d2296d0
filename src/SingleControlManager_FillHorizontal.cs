/*
 * Widens the control's target size to the full screen width while keeping the height from the base
 * class.
 */
using UnityEngine;

public class SingleControlManager_FillHorizontal : SingleControlManager
{
	public override Vector2 getTargetSize()
	{
		Vector2 result = base.getTargetSize();
		result = new Vector2(Screen.width, result.y);
		return result;
	}
}
