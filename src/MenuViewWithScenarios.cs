using UnityEngine;

/// <summary>
/// A view that picks a scenario on a slide. The slide is the view's child SlideScenario; with none,
/// the view makes it, of class "Slide" + the view's name when the game has one (FlightSimulator
/// gets SlideFlightSimulator), the way MenuMaster makes a view by its name.
/// </summary>
public class MenuViewWithScenarios : MenuView {

	protected virtual void Awake() {
		if (GetComponentInChildren<SlideScenario>(true) == null) {
			System.Type slideType = System.Type.GetType("Slide" + name);
			if (slideType == null || !typeof(SlideScenario).IsAssignableFrom(slideType)) slideType = typeof(SlideScenario);
			GameObject slide = new GameObject("Slide");
			slide.transform.SetParent(transform, false);
			slide.AddComponent(slideType);
		}
	}
}
