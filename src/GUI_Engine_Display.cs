/*
 * Drives a filled, rotated sprite gauge for one engine from a 0 to 1 value that subclasses supply
 * through getTargetValue. Update redraws only when that value or the engine's display state
 * changes. OnEnable redraws at once from the current value.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class GUI_Engine_Display : MonoBehaviour
{
	protected UISprite sprite;
	
	protected const float baseRotation = 80;
	protected const float baseFiller = 0.03f;
	
	protected const float totalRotation = -170;
	protected const float totalFiller = 0.47f;
	
	public Gradient gradient;

	public int engineIndex;
	
	protected float currentAmount;
	protected Engine.EngineDisplayState currentDisplayState;

	void Awake()
	{
		sprite = GetComponent<UISprite>();
	}
	
	void OnEnable()
	{
		currentAmount = getTargetValue();
		setGraphics();
	}

	public virtual float getTargetValue()
	{
		return 0.0f;
	}
	
	void Update()
	{
		float newAmount = getTargetValue();
		Engine.EngineDisplayState newDisplayState = Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].engineDisplayState;


		if (currentAmount != newAmount || currentDisplayState != newDisplayState)
		{
			currentAmount = newAmount;
			currentDisplayState = newDisplayState;
			setGraphics();
		}
	}

	protected virtual void setGraphics()
	{
		// The sprite is hidden unless the engine is started or starting, and it is drawn grey
		// while starting.
		sprite.enabled = (currentDisplayState == Engine.EngineDisplayState.Started || currentDisplayState == Engine.EngineDisplayState.Starting);

		if (currentDisplayState == Engine.EngineDisplayState.Starting)
		{
			sprite.color = Color.grey;
		}
		else
		{
			sprite.color = gradient.Evaluate(currentAmount);
		}

		// At amount 0 the fill is 0.03 at 80 degrees; at amount 1 the fill is 0.5 at -90 degrees.
		sprite.fillAmount = baseFiller + totalFiller * currentAmount;

		transform.localEulerAngles = Vector3.forward * (baseRotation + totalRotation * currentAmount);
	}
}
