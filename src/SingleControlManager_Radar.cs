/*
 * Tints one part of a radar display chosen by verb: the background, the pointer under targetPivot,
 * or the target orientation. The part is reset to white when the evidence is hidden.
 */
using UnityEngine;

public class SingleControlManager_Radar : SingleControlManager
{
	private UIWidget background;

	private UIWidget pointTo;

	private UIWidget targetOrientation;

	private UIWidget evidenceTarget;

	protected override void Awake()
	{
		this.background = transform.Find("Background").GetComponent<UIWidget>();
		this.pointTo = transform.Find("targetPivot").Find("PointTo").GetComponent<UIWidget>();
		this.targetOrientation = transform.Find("TargetOrientation").GetComponent<UIWidget>();
		base.Awake();
	}

	/// <summary>
	/// A verb that matches none of the three names leaves the previous target in place.
	/// </summary>
	protected override void showEvidenceVerb(string verb)
	{
		if (verb.Equals("Radar"))
		{
			this.evidenceTarget = this.background;
		}
		if (verb.Equals("PointTo"))
		{
			this.evidenceTarget = this.pointTo;
		}
		if (verb.Equals("TargetOrientation"))
		{
			this.evidenceTarget = this.targetOrientation;
		}
	}

	public override void setEvidence(float evidence, string verb)
	{
		// evidenceTarget is null until showEvidenceVerb has been called with a matching verb.
		this.evidenceTarget.color = new Color(1f, evidence, evidence, 1f);
	}

	protected override void hideEvidenceVerb(string verb)
	{
		// The part is reset to white, not to the color it had before.
		this.evidenceTarget.color = Color.white;
	}
}
