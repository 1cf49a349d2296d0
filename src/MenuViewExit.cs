/*
 * Exit confirmation view: Escape or Back returns Home, and Exit quits the application.
 */
using UnityEngine;

public class MenuViewExit : MenuView {
	public void Back() {		
		MenuMaster.instance.LoadView("Home");		
	}
	
	public void Exit() {		
		Debug.Log("Quitting");
		Application.Quit();
	}
	
	void Update() {		
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Back();
		}
		
	}
}
