using UnityEngine;

/// <summary>
/// A cockpit control of the HUD. A tutorial step can put it in evidence: its widget pulses in red
/// and the hint of the verb asked (the child named after the verb, e.g. "down" or "click0") shows
/// until the evidence stops.
/// </summary>
public class SingleControlManager : MonoBehaviour
{
	/// <summary>
	/// Pulses per second of the evidence tint.
	/// </summary>
	public float evidenceSpeed = 1.5f;

	private bool inEvidence;
	private string evidenceVerb;
	private float evidenceStart;
	private UIWidget boundWidget;
	private Color boundWidgetColor = Color.white;

	protected virtual void Awake()
	{
		boundWidget = getBoundWidget();
		if (boundWidget != null)
		{
			boundWidgetColor = boundWidget.color;
		}
	}

	protected virtual void Update()
	{
		if (inEvidence)
		{
			// 1 (plain) at the start of each pulse, 0 (full red) halfway.
			float evidence = 0.5f + 0.5f * Mathf.Cos((Time.time - evidenceStart) * evidenceSpeed * 2f * Mathf.PI);
			setEvidence(evidence, evidenceVerb);
		}
	}

	public virtual UIWidget getBoundWidget()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null)
		{
			widget = GetComponentInChildren<UIWidget>();
		}
		return widget;
	}

	public virtual Vector2 getTargetSize()
	{
		UIWidget widget = getBoundWidget();
		if (widget == null)
		{
			return Vector2.zero;
		}
		return new Vector2(widget.width, widget.height);
	}

	/// <summary>
	/// The size of the control in the coordinates of its parent.
	/// </summary>
	public Vector3 getSizeForLocalcoordinate()
	{
		Vector2 size = getTargetSize();
		return new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, 0f);
	}

	public void Evidence(string verb)
	{
		if (inEvidence)
		{
			StopEvidence();
		}
		inEvidence = true;
		evidenceVerb = verb;
		evidenceStart = Time.time;
		showEvidenceVerb(verb);
		setEvidence(1f, verb);
	}

	public void StopEvidence()
	{
		if (!inEvidence)
		{
			return;
		}
		inEvidence = false;
		hideEvidenceVerb(evidenceVerb);
	}

	protected virtual void showEvidenceVerb(string verb)
	{
		if (string.IsNullOrEmpty(verb))
		{
			return;
		}
		Transform hint = transform.Find(verb);
		if (hint == null)
		{
			hint = new GameObject(verb).transform;
			hint.SetParent(transform, false);
		}
		hint.gameObject.SetActive(true);
	}

	/// <summary>
	/// Tints the control: 1 leaves it as it is, 0 makes it red.
	/// </summary>
	public virtual void setEvidence(float evidence, string verb)
	{
		if (boundWidget != null)
		{
			boundWidget.color = new Color(boundWidgetColor.r, boundWidgetColor.g * evidence, boundWidgetColor.b * evidence, boundWidgetColor.a);
		}
	}

	protected virtual void hideEvidenceVerb(string verb)
	{
		if (boundWidget != null)
		{
			boundWidget.color = boundWidgetColor;
		}
		if (!string.IsNullOrEmpty(verb))
		{
			Transform hint = transform.Find(verb);
			if (hint != null)
			{
				hint.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// A press on the control: it acts through the player's controls (the scene's wiring).
	/// </summary>
	protected virtual void OnClick()
	{
		InputManager.ActiveInputManager.OnControlClick(name);
	}
}
