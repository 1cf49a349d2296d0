/*
 * Relays interface events, runs a timed black screen fade for a level step, wraps Rewired input,
 * and slides panels in and out. The fade level step spawns a fader object that draws the fade.
 * When the fader finishes, it calls back into the step, which then reports itself accomplished,
 * and the fader destroys itself. JoypadBridge wraps Rewired player 0 for buttons, axes, vibration
 * and a readable keyboard binding, which GUI_ActionHelp puts on a label.
 * SingleControlManager_Hider eases a panel between a shown position and a hidden one offset by the
 * panel's size.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;

#region GUI
/// <summary>
/// Every handler follows one rule: it forwards only if its bool flag is on and target is set,
/// passing the same argument under the name in the matching Forward field. DontRequireReceiver lets
/// a target with no such method ignore the message.
/// </summary>
public class EventForward : MonoBehaviour
{
	private void OnHover(bool isOver)
	{
		if (this.onHover && this.target != null)
		{
			this.target.SendMessage(this.onHoverForward, isOver, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnPress(bool pressed)
	{
		if (this.onPress && this.target != null)
		{
			this.target.SendMessage(this.onPressForward, pressed, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnClick()
	{
		if (this.onClick && this.target != null)
		{
			this.target.SendMessage(this.onClickForward, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnDoubleClick()
	{
		if (this.onDoubleClick && this.target != null)
		{
			this.target.SendMessage(this.onDoubleClickForward, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnSelect(bool selected)
	{
		if (this.onSelect && this.target != null)
		{
			this.target.SendMessage(this.onSelectForward, selected, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (this.onDrag && this.target != null)
		{
			this.target.SendMessage(this.onDragForward, delta, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnDragEnd()
	{
		if (this.onDragEnd && this.target != null)
		{
			this.target.SendMessage(this.onDragEndForward, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnDrop(GameObject go)
	{
		if (this.onDrop && this.target != null)
		{
			this.target.SendMessage(this.onDropForward, go, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnInput(string text)
	{
		if (this.onInput && this.target != null)
		{
			this.target.SendMessage(this.onInputForward, text, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnSubmit()
	{
		if (this.onSubmit && this.target != null)
		{
			this.target.SendMessage(this.onSubmitForward, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnScroll(float delta)
	{
		if (this.onScroll && this.target != null)
		{
			this.target.SendMessage(this.onScrollForward, delta, SendMessageOptions.DontRequireReceiver);
		}
	}

	public GameObject target;

	public bool onHover;

	public bool onPress;

	public bool onClick;

	public bool onDoubleClick;

	public bool onSelect;

	public bool onDrag;

	public bool onDragEnd;

	public bool onDrop;

	public bool onInput;

	public bool onSubmit;

	public bool onScroll;

	/// <summary>
	/// By default these reuse the incoming event names, so the target gets the same call it would
	/// have received directly.
	/// </summary>
	public string onHoverForward = "OnHover";

	public string onPressForward = "OnPress";

	public string onClickForward = "OnClick";

	public string onDoubleClickForward = "OnDoubleClick";

	public string onSelectForward = "OnSelect";

	public string onDragForward = "OnDrag";

	public string onDragEndForward = "OnDragEnd";

	public string onDropForward = "OnDrop";

	public string onInputForward = "OnInput";

	public string onSubmitForward = "OnSubmit";

	public string onScrollForward = "OnScroll";
}

#endregion

#region levelsteps
/// <summary>
/// Timing runs from startTime. Nothing is drawn until timeToFade + timeToStart. Alpha then rises
/// over timeToFade, stays opaque for timeBlacked, and falls over timeToFade. After that the caller
/// is told and the object destroys itself.
/// </summary>
public class FadeOutFadeInStepSupport : MonoBehaviour
{
	private void Start()
	{
		// A 1x1 black texture stretched over the screen, with its pixel alpha rewritten on each
		// GUI pass.
		this.tex = new Texture2D(1, 1);
		this.tex.SetPixel(0, 0, Color.black);
		this.tex.Apply();
		this.startTime = Time.time;
	}

	private void OnGUI()
	{
		if (!Master.Paused)
		{
			float elapsed = Time.time - this.startTime;
			if (elapsed > 2f * this.timeToFade + this.timeToStart + this.timeBlacked)
			{
				// Example with defaults: fade-in ends at 3+2+3 = 8 s, fade-out starts at 8+2 = 10 s
				// and alpha reaches 0 at 13 s.
				float fadeOutProgress = Mathf.Clamp01((elapsed - (2f * this.timeToFade + this.timeToStart + this.timeBlacked)) / this.timeToFade);
				this.tex.SetPixel(0, 0, new Color(0f, 0f, 0f, 1f - fadeOutProgress));
				this.tex.Apply();
				GUI.DrawTexture(new Rect(-5f, -5f, (float)(Screen.width + 5), (float)(Screen.height + 5)), this.tex);
				// Clamp01 makes this exactly 1 once the fade-out interval has passed, and the step
				// is then marked ended and the fader removed.
				if (fadeOutProgress == 1f)
				{
					this.caller.end();
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			else if (elapsed > this.timeToFade + this.timeToStart)
			{
				// Between the end of the fade-in and the start of the fade-out this clamps to 1,
				// which gives the fully black hold.
				float fadeInAlpha = Mathf.Clamp01((elapsed - (this.timeToFade + this.timeToStart)) / this.timeToFade);
				this.tex.SetPixel(0, 0, new Color(0f, 0f, 0f, fadeInAlpha));
				this.tex.Apply();
				GUI.DrawTexture(new Rect(-5f, -5f, (float)(Screen.width + 5), (float)(Screen.height + 5)), this.tex);
			}
		}
	}

	public float timeToFade = 3f;

	public float timeToStart = 2f;

	public float timeBlacked = 2f;

	public bool inverse;

	public LevelStep_FadeOutFadeIn caller;

	private float startTime;

	private Texture2D tex;
}
#endregion

#region levelsteps
/// <summary>
/// A level step that completes only after its fader finishes the whole fade sequence.
/// </summary>
public class LevelStep_FadeOutFadeIn : LevelStep
{
	public LevelStep_FadeOutFadeIn(TextMessageEntity _message, float _fadeTime) : base(_message)
	{
		this.fadeTime = _fadeTime;
	}

	public override void Init()
	{
		// Reset so the step waits for the new fader even if Init runs again.
		this.ended = false;
		base.Init();
        GameObject faderObject = new GameObject();
        faderObject.name = "FADER";
        FadeOutFadeInStepSupport fader = faderObject.AddComponent<FadeOutFadeInStepSupport>();
		fader.timeToFade = this.fadeTime;
		// With fadeTime f, the fader waits 3f, fades in over f, holds black for 2f and fades out
		// over f; for f = 1 the screen is black at 4 s and the step ends at 7 s.
		fader.timeToStart = this.fadeTime * 2f;
		fader.timeBlacked = this.fadeTime * 2f;
		// The fader calls end() through this reference when its fade-out finishes.
		fader.caller = this;
	}

	public override bool isAccomplished()
	{
		return this.ended;
	}

	public void end()
	{
		this.ended = true;
	}

	private float fadeTime;

	private bool ended;
}

#endregion

#region joypad
[RequireComponent(typeof(UILabel))]
public class GUI_ActionHelp : MonoBehaviour
{
	public void Start()
	{
		// Set once at Start, so later rebinding is not shown; the label is empty when the action
		// has no usable keyboard binding.
		GetComponent<UILabel>().text = JoypadBridge.getKeyCodeOf(this.ActionName);
	}

	public string ActionName = "Confirm";
}


public class JoypadBridge
{
	/// <summary>
	/// Fetches Rewired player 0 on first use and caches it for all the static calls.
	/// </summary>
	public static Player player
	{
		get
		{
			if (JoypadBridge._player == null)
			{
				JoypadBridge._player = ReInput.players.GetPlayer(0);
			}
			return JoypadBridge._player;
		}
	}

	public static void Vibrate(float va, float vf)
	{
		using (IEnumerator<Joystick> enumerator = JoypadBridge.player.controllers.Joysticks.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Joystick joystick = enumerator.Current;
				if (joystick.supportsVibration)
				{
					// The first motor level is vf scaled to a quarter and the second is va
					// unscaled; joysticks without vibration support are skipped.
					joystick.SetVibration(vf * 0.25f, va);
				}
			}
		}
	}

	public static bool GetButton(string button)
	{
		return JoypadBridge.player.GetButton(button);
	}

	public static float GetAxis(string axis)
	{
		return JoypadBridge.player.GetAxis(axis);
	}

	public static string getKeyCodeOf(string actionName)
	{
		// Takes only the first keyboard button map containing the action, so other bindings are
		// ignored.
		ActionElementMap actionElementMap = JoypadBridge.player.controllers.maps.ButtonMapsWithAction(ControllerType.Keyboard, actionName, true).FirstOrDefault<ActionElementMap>();
		if (actionElementMap == null)
		{
			return string.Empty;
		}
		// Returns empty when the map's action id is unknown or the map has no key code.
		InputAction action = ReInput.mapping.GetAction(actionElementMap.actionId);
		if (action == null)
		{
			return string.Empty;
		}
		if (actionElementMap.keyCode == KeyCode.None)
		{
			return string.Empty;
		}
		// The key name comes first, then up to three modifiers, each appended with " + "; for
		// example, KeyCode.A with Shift gives "A + Shift".
		string keyName = actionElementMap.keyCode.ToString();
		if (actionElementMap.modifierKey1 != ModifierKey.None)
		{
			keyName = keyName + " + " + actionElementMap.modifierKey1.ToString();
		}
		if (actionElementMap.modifierKey2 != ModifierKey.None)
		{
			keyName = keyName + " + " + actionElementMap.modifierKey2.ToString();
		}
		if (actionElementMap.modifierKey3 != ModifierKey.None)
		{
			keyName = keyName + " + " + actionElementMap.modifierKey3.ToString();
		}
		return keyName;
	}

	private static Rewired.Player _player = null;
}
#endregion

#region move
/// <summary>
/// Position is a normalized value, where 0 is the shown coordinate and 1 is the hidden one, offset
/// by the target panel's size in hideDirection.
/// </summary>
public class SingleControlManager_Hider : MonoBehaviour
{
	public bool isHide
	{
		get
		{
			// Reads the target rather than the current position, so it is true as soon as hiding
			// starts.
			return this.targetPosition == 1f;
		}
		set
		{
			this.targetPosition = ((!value) ? 0 : 1);
		}
	}

	public bool isMoving
	{
		get
		{
			return this.targetPosition != this.currentPosition;
		}
	}

	/// <summary>
	/// Needs target set, since the hidden offset uses its local size. The start position is applied
	/// directly, so the panel does not animate on load.
	/// </summary>
	private void Awake()
	{
		Vector3 panelSize = this.target.getSizeForLocalcoordinate();
		this.showCoordinate = transform.localPosition;
		this.hideCoordinate = transform.localPosition;
		if (this.hideDirection == SingleControlManager_Hider.HideDirection.Up)
		{
			this.hideCoordinate += Vector3.up * panelSize.y;
		}
		if (this.hideDirection == SingleControlManager_Hider.HideDirection.Down)
		{
			this.hideCoordinate -= Vector3.up * panelSize.y;
		}
		if (this.hideDirection == SingleControlManager_Hider.HideDirection.Right)
		{
			this.hideCoordinate += Vector3.right * panelSize.x;
		}
		if (this.hideDirection == SingleControlManager_Hider.HideDirection.Left)
		{
			this.hideCoordinate -= Vector3.right * panelSize.x;
		}
		this.isHide = this.startOut;
		if (this.startOut)
		{
			transform.localPosition = this.hideCoordinate;
			this.currentPosition = 1f;
			this.targetPosition = 1f;
		}
		else
		{
			transform.localPosition = this.showCoordinate;
			this.currentPosition = 0f;
			this.targetPosition = 0f;
		}
	}

	private void OnEnable()
	{
		if (this.showAtStart)
		{
			StartCoroutine(this.autoShow());
		}
	}

	private IEnumerator autoShow()
	{
		yield return new WaitForSeconds(this.showAtStartAfter);
		this.isHide = false;
		// Cleared so that disabling and re-enabling the object does not show it again.
		this.showAtStart = false;
		yield break;
	}

	private void Update()
	{
		if (this.currentPosition != this.targetPosition)
		{
			// Moving toward 1 (hiding) uses hideVelocity and moving toward 0 (showing) uses
			// showVelocity. Each frame covers deltaTime × velocity of the remaining gap, for
			// example 0.0167 × 2 ≈ 3% per frame at 60 fps.
			if (this.currentPosition < this.targetPosition)
			{
				this.currentPosition = Mathf.Lerp(this.currentPosition, this.targetPosition, Time.deltaTime * this.hideVelocity);
			}
			else
			{
				this.currentPosition = Mathf.Lerp(this.currentPosition, this.targetPosition, Time.deltaTime * this.showVelocity);
			}
			// Snapping ends the easing, which would otherwise only approach the target. It also
			// sends Hided or Showed to this object's components once on arrival.
			if (Mathf.Abs(this.currentPosition - this.targetPosition) < 0.01f)
			{
				this.currentPosition = this.targetPosition;
				if (this.isHide)
				{
					gameObject.SendMessage("Hided", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					gameObject.SendMessage("Showed", SendMessageOptions.DontRequireReceiver);
				}
			}
			transform.localPosition = Vector3.Lerp(this.showCoordinate, this.hideCoordinate, this.currentPosition);
		}
	}

	public SingleControlManager target;

	public SingleControlManager_Hider.HideDirection hideDirection;

	public bool startOut = true;

	public bool showAtStart;

	public float showAtStartAfter = 1f;

	private Vector3 hideCoordinate;

	private Vector3 showCoordinate;

	public float showVelocity = 10f;

	public float hideVelocity = 2f;

	/// <summary>
	/// Starting at 1 with a target of 1 means hidden until Awake sets both from startOut.
	/// </summary>
	private float currentPosition = 1f;

	private float targetPosition = 1f;

	public enum HideDirection
	{
		Up,
		Down,
		Left,
		Right
	}
}
#endregion
