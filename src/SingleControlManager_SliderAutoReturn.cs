/*
 * Makes a slider spring back to ReleasePosition when it is released, after a short pause following
 * any key command.
 */
using UnityEngine;

public class SingleControlManager_SliderAutoReturn : SingleControlManager_Slider
{
	public float ReleasePosition;

	public float lastKeyCommand;

	public float ReturnVelocity = 5f;

	protected override void OnEnable()
	{
		base.OnEnable();
		// Each time the slider is enabled, it starts at the release position.
		this.slider.value = this.ReleasePosition;
	}

	protected override void Update()
	{
		if (Master.Paused)
		{
			return;
		}
		base.Update();
		// The return waits 0.05 s after the last KeyCommand, so key-driven input is not pulled
		// back at once.
		if (!this.isCurrentlyPressed && this.slider.value != this.ReleasePosition && Time.time > this.lastKeyCommand + 0.05f)
		{
			// With deltaTime 0.02 and ReturnVelocity 5, the slider closes 10% of the remaining gap
			// each frame.
			this.slider.value = Mathf.Lerp(this.slider.value, this.ReleasePosition, Time.deltaTime * this.ReturnVelocity);
			if (Mathf.Abs(this.slider.value - this.ReleasePosition) < 0.01f)
			{
				// Snapping to the target ends the approach, which Lerp alone would never fully
				// finish.
				this.slider.value = this.ReleasePosition;
			}
		}
	}

	public void KeyCommand()
	{
		this.lastKeyCommand = Time.time;
	}
}
