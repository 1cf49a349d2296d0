/*
 * Feeds the needle the engine's current oil without any scaling.
 */
using UnityEngine;

public class GUI_Engine_Oil_Display_Analog : GUI_Engine_Display_Analog
{
	protected override float getTargetValue()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].getCurrenOil();
	}
}
