/// <summary>
/// Shows the active level's wind force on the attached label, truncated to whole knots.
/// </summary>
[UnityEngine.RequireComponent(typeof(UILabel))]
public class GUI_Wind_Amount : GUI_UpdateEvery
{
	protected override void UpdateEvery()
	{
		GetComponent<UILabel>().text = string.Format("{0} KNOTS", (int)Level.ActiveLevel.WindForce);
		base.UpdateEvery();
	}
}
