using UnityEngine;

/// <summary>
/// The campaign: the missions of one chapter (Chapter is the missions' scenarioIndex, as in
/// "0305") with their won or tried state, and the start of the one chosen.
/// </summary>
public class MenuViewCampaign : MenuView {

	public int Chapter = 0;

	/// <summary>
	/// Holds one row per mission, named "Mission" + missionIndex: a label with the mission's title
	/// and a sprite with its state (mission_won, mission_tried or mission_new).
	/// </summary>
	public Transform MissionList;

	public override void InitView() {
		base.InitView();
		ShowMissions();
	}

	public void SelectChapter(int chapter) {
		Chapter = chapter;
		ShowMissions();
	}

	/// <summary>
	/// Starts the chapter's mission of that index in its scene "EL_Mission" + missionId; back in
	/// the menu the campaign opens again.
	/// </summary>
	public void PlayMission(int missionIndex) {
		MissionSummary mission = MissionSummary.getMission(Chapter, missionIndex);
		if (mission == null) return;

		Master.currentPlayBox = PlayBox.GetMission(mission);
		Master.AutoStartNext = false;
		Master.SelectedSceneName = "EL_Mission" + mission.missionId;
		Master.ActiveMenu = name;
		MenuMaster.PlaySceneLevel(Master.SelectedSceneName);
	}

	public void Home() {
		MenuMaster.instance.LoadView("Home");
	}

	private void ShowMissions() {
		for (int i = MissionList.childCount - 1; i >= 0; i--) {
			NGUITools.Destroy(MissionList.GetChild(i).gameObject);
		}

		foreach (MissionSummary mission in MissionSummary.getMissions(Chapter)) {
			GameObject row = new GameObject("Mission" + mission.missionIndex);
			row.transform.SetParent(MissionList, false);
			row.AddComponent<UILabel>().text = mission.missionDescription;

			GameObject state = new GameObject("State");
			state.transform.SetParent(row.transform, false);
			state.AddComponent<UISprite>().spriteName = mission.success ? "mission_won" : (mission.triedAlmostOne ? "mission_tried" : "mission_new");
		}
	}
}
