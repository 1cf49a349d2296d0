/*
 * Turns a needle for one engine to startAngle plus pos times totalAngle. Pos comes from
 * getTargetValue while the engine is started or starting, and is zero otherwise.
 */
using UnityEngine;

public class GUI_Engine_Display_Analog : MonoBehaviour
{
	public int engineIndex;
	public float pos;

	public float startAngle = -45.0f;
	public float totalAngle = 90.0f;
	
	protected virtual float getTargetValue()
	{
		return 0.0f;
	}

	void OnEnable()
	{
		Engine.EngineDisplayState displayState = Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].engineDisplayState;
		if (displayState != Engine.EngineDisplayState.Started && displayState != Engine.EngineDisplayState.Starting)
			pos = 0;
		else
			pos = getTargetValue();
		// On enable the needle snaps straight to the target; Update eases toward it instead.
		transform.localEulerAngles = new Vector3(0, 0, startAngle + pos * totalAngle);
	}

	public void Update()
	{
		Engine.EngineDisplayState displayState = Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].engineDisplayState;
		if (displayState != Engine.EngineDisplayState.Started && displayState != Engine.EngineDisplayState.Starting)
			pos = 0;
		else
			pos = getTargetValue();
		
		// LerpAngle takes the shorter way around the circle, closing a share of the gap equal to
		// 1.5 times the frame time on each frame.
		transform.localEulerAngles = new Vector3(0,0, Mathf.LerpAngle(transform.localEulerAngles.z, startAngle + pos * totalAngle, Time.deltaTime * 1.5f));
	}
}
