/*
 * Shows the sky cycle's time as analog clock hands and UTC and local labels, redrawn through
 * UpdateEvery. Enabling the component or calling TimeChanged redraws at once and restarts an idle
 * timer that hides the interface after 2.5 seconds.
 */
using System;
using UnityEngine;

public class InGameTimeEditor : UpdateEveryBase
{
	protected override void OnEnable()
	{
		this.timeFromCloseProposal = 0f;
		this.UpdateGraphics();
		base.OnEnable();
	}

	public void TimeChanged()
	{
		this.timeFromCloseProposal = 0f;
		this.UpdateGraphics();
	}

	public void UpdateGraphics()
	{
		DateTime dateTime = TOD_Sky.Instance.Cycle.DateTime;
		// The full 0–23 hour is scaled over 12, so 15:00 gives 450°, which shows the same as 90°.
		// Minutes don't move this hand.
		this.HourPivot.localEulerAngles = Vector3.back * ((float)dateTime.Hour / 12f * 360f);
		float minuteAngle = (float)dateTime.Minute / 60f * 360f;
		// For the first 300 ms of each minute, the minute hand sits 2° further on.
		if (dateTime.Second < 1 && dateTime.Millisecond < 300)
		{
			minuteAngle += 2f;
		}
		this.MinutePivot.localEulerAngles = Vector3.back * minuteAngle;
		this.utcLabel.text = string.Format("{0:HH:mm} UTC", TOD_Sky.Instance.Cycle.DateTime);
		// Longitude/15 is truncated toward zero, so -37.5 gives -2 hours.
		this.lclLabel.text = string.Format("{0:HH:mm}", TOD_Sky.Instance.Cycle.DateTime.AddHours((int)(RW_WorldManager.instance.CurrentLongitude / 15f)));
	}

	protected override void UpdateEvery()
	{
		this.UpdateGraphics();
	}

	public void EscZonePressed()
	{
		this.InGameView.HideTimeInterface();
	}

	private void Update()
	{
		this.timeFromCloseProposal += Time.deltaTime;
		// Once the timer passes 2.5 s, the interface is hidden on every frame until the timer is
		// reset.
		if (this.timeFromCloseProposal > 2.5f)
		{
			this.EscZonePressed();
		}
	}

	public Transform HourPivot;

	public Transform MinutePivot;

	public UILabel utcLabel;

	public UILabel lclLabel;

	public MenuViewInGame InGameView;

	public float timeFromCloseProposal;
}
