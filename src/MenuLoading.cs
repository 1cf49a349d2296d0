using UnityEngine;

/// <summary>
/// The loading screen of MenuMaster.Loading: on "FadeIn" it loads Master.SelectedSceneName.
/// </summary>
public class MenuLoading : MonoBehaviour {

	void FadeIn() {
		MenuMaster.PlaySceneLevel(Master.SelectedSceneName);
	}
}
