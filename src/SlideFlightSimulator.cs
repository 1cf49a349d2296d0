/*
 * Opens the scenario slider on the saved free-flight scenario, and on each page change refreshes
 * the images and stores that scenario's ID in Master and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideFlightSimulator : SlideScenario {

	protected override void OnEnable ()
	{
		SetDraggingOff ();
		for (int i = 0; i < Scenarios.Count; i++) {
			if (Master.FreeFlightScenario == Scenarios [i].ScenarioID) {
				page = i;
				transform.position = new Vector3 (-page, 0f, 0f);
				PanelScenario.localPosition = new Vector3 (PanelInitPos.x - page * virtualWidth - virtualWidth, PanelInitPos.y, PanelInitPos.z);
				break;
			}
		}
		// Also runs when no ID matches, with page left at its prior value.
		OnPageChanged ();
	}



	public override void OnPageChanged ()
	{
		setScrollImages ();
		CrossFade.CrossFade ();

		Master.FreeFlightScenario = Scenarios [page].ScenarioID;
		PlayerPrefs.SetString ("FreeFlightScenario", Master.FreeFlightScenario);
	}
}
