using UnityEngine;

/// <summary>
/// The settings view. "LastSettings" chooses the page it opens on (Controls or Profile). It holds
/// the controls remapping and one Setting_SelectLanguage button per language the game keeps, each
/// named by its language.
/// </summary>
public class MenuViewSettings : MenuView {

	public GameObject Controls;
	public GameObject Profile;
	public ControlRemapping Remapping;

	static readonly string[] languages = { "english", "italian", "french", "german", "spanish", "chinese", "russian" };

	public override void InitView() {
		base.InitView();

		string lastSettings = PlayerPrefs.GetString("LastSettings", "Controls");
		Controls.SetActive(lastSettings == "Controls");
		Profile.SetActive(lastSettings == "Profile");

		if (GetComponentsInChildren<Setting_SelectLanguage>(true).Length == 0) {
			foreach (string language in languages) {
				// Made inactive, so the blank manager it is given wakes no second settings view
				// before it is pointed at this one.
				GameObject button = new GameObject(language);
				button.SetActive(false);
				button.transform.SetParent(transform, false);
				Setting_SelectLanguage select = button.AddComponent<Setting_SelectLanguage>();
				if (select.manager != null) DestroyImmediate(select.manager.gameObject);
				select.manager = this;
				select.LanguageTarget = language;
				button.AddComponent<UILabel>().text = language;
				button.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Called after a language is chosen: the view's texts are localized again.
	/// </summary>
	public void updateLanguage() {
		BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
	}
}
