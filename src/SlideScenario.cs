using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A horizontal slide of scenario pages, one world unit per page: page p puts the slide at x = -p
/// and its PanelScenario one virtualWidth further left per page. A finger or mouse drag moves it
/// and snaps to the nearest page on release; the left and right arrow keys turn one page. Every
/// turn to another page calls OnPageChanged.
/// </summary>
public class SlideScenario : MonoBehaviour {

	/// <summary>
	/// A page of the slide; ScenarioID is the name the game stores for the scenario.
	/// </summary>
	[Serializable]
	public class Scenario {
		public string ScenarioID;

		public Scenario(string scenarioID) {
			ScenarioID = scenarioID;
		}
	}

	/// <summary>
	/// The pages in order. The game names only the default free-flight scenario, so that is the one
	/// page declared here; a scene lists the others.
	/// </summary>
	public List<Scenario> Scenarios = new List<Scenario> { new Scenario("Flight_Simulator") };

	public int page;

	public Transform PanelScenario;
	public float virtualWidth = 1024f;
	public MenuCrossFade CrossFade;

	/// <summary>
	/// Shown while there are pages on that side.
	/// </summary>
	public GameObject ScrollLeft;
	public GameObject ScrollRight;

	protected Vector3 PanelInitPos;

	private bool dragging;
	private float dragStartX;

	protected virtual void Awake() {
		PanelInitPos = PanelScenario.localPosition;
	}

	protected virtual void OnEnable() {
		SetDraggingOff();
		setScrollImages();
	}

	/// <summary>
	/// Drops a drag in progress and puts the slide back on its page.
	/// </summary>
	protected void SetDraggingOff() {
		dragging = false;
		transform.position = new Vector3(-page, 0f, 0f);
	}

	protected void setScrollImages() {
		ScrollLeft.SetActive(page > 0);
		ScrollRight.SetActive(page < Scenarios.Count - 1);
	}

	public virtual void OnPageChanged() {
		setScrollImages();
		CrossFade.CrossFade();
	}

	protected virtual void Update() {
		if (Input.GetKeyDown(KeyCode.RightArrow)) {
			GoToPage(page + 1);
		} else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			GoToPage(page - 1);
		}

		if (Input.GetMouseButtonDown(0)) {
			dragging = true;
			dragStartX = Input.mousePosition.x;
		}
		if (dragging) {
			// A drag across the whole screen width moves one page.
			float moved = (Input.mousePosition.x - dragStartX) / Screen.width;
			transform.position = new Vector3(-page + moved, 0f, 0f);
			if (Input.GetMouseButtonUp(0)) {
				dragging = false;
				GoToPage(Mathf.RoundToInt(-transform.position.x));
			}
		}
	}

	/// <summary>
	/// Moves the slide and its panel to the page, kept within the pages; a different page calls
	/// OnPageChanged.
	/// </summary>
	private void GoToPage(int newPage) {
		newPage = Mathf.Clamp(newPage, 0, Scenarios.Count - 1);
		bool changed = newPage != page;
		page = newPage;
		transform.position = new Vector3(-page, 0f, 0f);
		PanelScenario.localPosition = new Vector3(PanelInitPos.x - page * virtualWidth - virtualWidth, PanelInitPos.y, PanelInitPos.z);
		if (changed) {
			OnPageChanged();
		}
	}
}
