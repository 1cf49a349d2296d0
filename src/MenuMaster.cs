using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the menu views by name, one at a time. The menu scene and the level's in-game menu both
/// derive from it. A view is the child object named after it; one missing is made on first use,
/// carrying the class MenuView + name when the game has one, else a plain MenuView.
/// </summary>
public class MenuMaster : MonoBehaviour {

	public static MenuMaster instance;

	public string StartView = "Home";
	public GameObject Loading;
	public MenuView ActiveMenuView;
	/// <summary>The scene's spinner (ActivityIndicator.Instance).</summary>
	public ActivityIndicator activityIndicator;

	protected virtual void Awake() {
		instance = this;
		if (Loading != null) {
			if (Loading.GetComponent<MenuLoading>() == null) Loading.AddComponent<MenuLoading>();
			Loading.SetActive(false);
		}
	}

	protected virtual void Start() {
		if (!string.IsNullOrEmpty(StartView)) LoadView(StartView);
	}

	/// <summary>
	/// Closes the active view, then opens the one named so.
	/// </summary>
	public void LoadView(string viewName) {
		if (ActiveMenuView != null) {
			ActiveMenuView.PreCloseView();
			ActiveMenuView.CloseView();
		}
		Transform found = transform.Find(viewName);
		MenuView view = found != null ? found.GetComponent<MenuView>() : null;
		if (view == null) {
			System.Type viewType = System.Type.GetType("MenuView" + viewName);
			if (viewType == null || !typeof(MenuView).IsAssignableFrom(viewType)) viewType = typeof(MenuView);
			GameObject go = found != null ? found.gameObject : new GameObject(viewName);
			go.transform.SetParent(transform, false);
			view = (MenuView)go.AddComponent(viewType);
		}
		ActiveMenuView = view;
		view.InitView();
	}

	public static void PlaySceneLevel(string scene) {
		Time.timeScale = 1f;
		SceneManager.LoadScene(scene);
	}
}
