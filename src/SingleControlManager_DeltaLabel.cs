/*
 * Tints the child widget named "Value" to show an evidence level, and restores its original color
 * when the evidence is hidden.
 */
using UnityEngine;

public class SingleControlManager_DeltaLabel : SingleControlManager
{
	private UIWidget valueLabel;

	private Color valueLabelOriginalColor;

	protected override void Awake()
	{
		this.valueLabel = transform.Find("Value").GetComponent<UIWidget>();
		// The starting color is saved so that hideEvidenceVerb can restore it.
		this.valueLabelOriginalColor = this.valueLabel.color;
		base.Awake();
	}

	protected override void showEvidenceVerb(string verb)
	{
	}

	public override void setEvidence(float evidence, string verb)
	{
		// Evidence 1 gives white and evidence 0 gives pure red.
		Color color = new Color(1f, evidence, evidence, 1f);
		this.valueLabel.color = color;
	}

	protected override void hideEvidenceVerb(string verb)
	{
		this.valueLabel.color = this.valueLabelOriginalColor;
	}
}
