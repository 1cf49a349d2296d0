/*
 * Only holds inspector-set references to challenge labels, a sprite and a target object.
 */
using UnityEngine;

public class GUI_Challenger : MonoBehaviour
{
	public UILabel timeLabel;
	public UISprite capSprite;
	public UILabel targetValue;
	public UILabel currentValue;
	public UILabel addValue;
	public GameObject targetGUI;
}
