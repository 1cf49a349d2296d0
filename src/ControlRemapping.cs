using UnityEngine;

/// <summary>
/// The controls page of the settings: the groups of remappable actions, whose titles are shown in
/// the current language. The language buttons refresh it through instance.
/// </summary>
public class ControlRemapping : MonoBehaviour {

	public static ControlRemapping instance;

	public ConfigurationGroup[] configurationGroups;

	void Awake() {
		instance = this;
		OnLocalize();
	}

	/// <summary>
	/// Re-reads every group and action title from Localization; a key with no text shows the key.
	/// </summary>
	public void OnLocalize() {
		if (configurationGroups == null) return;
		foreach (ConfigurationGroup group in configurationGroups) {
			group.LocalizeTitle = Localization.Get(group.Title);
			if (group.actions == null) continue;
			foreach (ConfigurationGroupAction action in group.actions) {
				action.localizedTitle = Localization.Get(action.ActionTitle);
			}
		}
	}
}
