/*
 * Drives a fire switch for one engine through three states: Closed, Open and Pressed. Each state
 * has an "on" and an "off" child widget. Clicks move the state forward and send OnSwitch when the
 * switch is pressed or released. Each frame, Update works out a blink flag from the engine's fired
 * state. It redraws the six widgets only when the state or the blink flag has changed since the
 * last redraw.
 */
using UnityEngine;

public class SingleControlManager_Fire : SingleControlManager
{
	/// <summary>
	/// The state starts at Closed, while lastState defaults to Unknow, so the first Update in play
	/// mode always runs setByState.
	/// </summary>
	private SingleControlManager_Fire.State state = SingleControlManager_Fire.State.Closed;

	private SingleControlManager_Fire.State lastState;

	private bool onEffect;

	private bool lastOnEffect;

	/// <summary>
	/// Selects which entry of the active aircraft's goEngineManager this switch watches.
	/// </summary>
	public int engineIndex;

	private UIWidget closeStateOn;

	private UIWidget closeStateOff;

	private UIWidget openStateOn;

	private UIWidget openStateOff;

	private UIWidget pressedStateOn;

	private UIWidget pressedStateOff;

	public override UIWidget getBoundWidget()
	{
		return transform.Find("closeStateOff").GetComponent<UIWidget>();
	}

	/// <summary>
	/// Caches the six child widgets by name; each child must exist or GetComponent is called on
	/// null.
	/// </summary>
	private void RevealWidget()
	{
		this.closeStateOn = transform.Find("closeStateOn").GetComponent<UIWidget>();
		this.closeStateOff = transform.Find("closeStateOff").GetComponent<UIWidget>();
		this.openStateOn = transform.Find("openStateOn").GetComponent<UIWidget>();
		this.openStateOff = transform.Find("openStateOff").GetComponent<UIWidget>();
		this.pressedStateOn = transform.Find("pressedStateOn").GetComponent<UIWidget>();
		this.pressedStateOff = transform.Find("pressedStateOff").GetComponent<UIWidget>();
	}

	protected override void Awake()
	{
		// The widgets are found before the base Awake runs.
		this.RevealWidget();
		base.Awake();
	}

	private void setByState()
	{
		// Exactly one widget stays active for the Closed, Open and Pressed states, and none for
		// Unknow.
		this.closeStateOn.gameObject.SetActive(this.state == SingleControlManager_Fire.State.Closed && this.onEffect);
		this.closeStateOff.gameObject.SetActive(this.state == SingleControlManager_Fire.State.Closed && !this.onEffect);
		this.openStateOn.gameObject.SetActive(this.state == SingleControlManager_Fire.State.Open && this.onEffect);
		this.openStateOff.gameObject.SetActive(this.state == SingleControlManager_Fire.State.Open && !this.onEffect);
		this.pressedStateOn.gameObject.SetActive(this.state == SingleControlManager_Fire.State.Pressed && this.onEffect);
		this.pressedStateOff.gameObject.SetActive(this.state == SingleControlManager_Fire.State.Pressed && !this.onEffect);
	}

	protected override void Update()
	{
		base.Update();
		if (Application.isPlaying)
		{
			this.onEffect = false;
			// While the engine is fired, the on widgets show during the second half of each
			// second, so the switch blinks at 1 Hz.
			if (Level.ActiveLevel.ActiveAircraft.goEngineManager[this.engineIndex].CurrentEngineState == Engine.EngineState.Fired && Time.time % 1f > 0.5f)
			{
				this.onEffect = true;
			}
			// The redraw is skipped when nothing has changed, so the widgets are not toggled every
			// frame.
			if (this.lastState != this.state || this.onEffect != this.lastOnEffect)
			{
				this.setByState();
				this.lastState = this.state;
				this.lastOnEffect = this.onEffect;
			}
		}
	}

	public void OnClose()
	{
		this.state = SingleControlManager_Fire.State.Closed;
	}

	public virtual void OnClick()
	{
		if (GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Play();
		}
		// Clicks go Closed to Open, then switch between Open and Pressed; only OnClose returns the
		// switch to Closed.
		if (this.state == SingleControlManager_Fire.State.Closed)
		{
			this.state = SingleControlManager_Fire.State.Open;
		}
		else if (this.state == SingleControlManager_Fire.State.Open)
		{
			this.state = SingleControlManager_Fire.State.Pressed;
			// With DontRequireReceiver, the message is dropped quietly if no component handles
			// OnSwitch.
			SendMessage("OnSwitch", true, SendMessageOptions.DontRequireReceiver);
		}
		else if (this.state == SingleControlManager_Fire.State.Pressed)
		{
			this.state = SingleControlManager_Fire.State.Open;
			SendMessage("OnSwitch", false, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnDragEnd()
	{
	}

	private enum State
	{
		Unknow,
		Closed,
		Open,
		Pressed
	}
}
