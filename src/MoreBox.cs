using UnityEngine;

/// <summary>
/// One row of the more-games list: the game's icon, title and description; a click opens its
/// store page.
/// </summary>
public class MoreBox : MonoBehaviour {

	public UISprite Icon;
	public UILabel LblTitle;
	public UILabel LblDescription;

	private string url;

	/// <summary>
	/// The icon is a sprite name of the menu atlas (for example "af_128").
	/// </summary>
	public void LoadItem(string iconName, string title, string description, string url) {
		Icon.spriteName = iconName;
		LblTitle.text = title;
		LblDescription.text = description;
		this.url = url;
	}

	void OnClick() {
		if (!string.IsNullOrEmpty(url)) Application.OpenURL(url);
	}
}
