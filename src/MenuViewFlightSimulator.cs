/*
 * Menu view that adds nothing to MenuViewWithScenarios and only inherits its behaviour.
 */
using UnityEngine;

public class MenuViewFlightSimulator : MenuViewWithScenarios {
	
	
	
}
