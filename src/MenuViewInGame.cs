using UnityEngine;

/// <summary>
/// The view shown while flying. Its time interface (the time editor) is put away when it is left
/// alone.
/// </summary>
public class MenuViewInGame : MenuView
{
	public GameObject TimeInterface;

	public void HideTimeInterface()
	{
		TimeInterface.SetActive(false);
	}
}
