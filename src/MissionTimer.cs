/*
 * Counts down missionTime seconds from Start and shows the time left as mm:ss on a label while the
 * level's timer is enabled. Once the time runs out it calls the level's timeout.
 */
using UnityEngine;

public class MissionTimer : UpdateEveryBase
{
	private float startTime;

	public float missionTime = 4f;

	public UILabel timeLabel;

	private void Start()
	{
		this.startTime = Time.time;
	}

	protected override void UpdateEvery()
	{
		base.UpdateEvery();
		if (Level.ActiveLevel.timerEnabled)
		{
			this.formatTime();
		}
	}

	public int getResidualTime()
	{
		// The cast truncates toward zero, and 2 s is added to the elapsed time. With missionTime
		// 4, an elapsed 2.5 gives (int)-0.5 = 0, so the timeout needs an elapsed time above 3.
		return (int)(this.missionTime - (Time.time - this.startTime + 2f));
	}

	protected virtual void formatTime()
	{
		int residualSeconds = this.getResidualTime();
		if (residualSeconds < 0)
		{
			residualSeconds = 0;
			Level.ActiveLevel.MissionTimeOut();
			enabled = false;
		}
		int minutes = residualSeconds / 60;
		int seconds = residualSeconds % 60;
		string timeText = string.Format("{0:00}:{1:00}", minutes, seconds);
		if (!timeText.Equals(this.timeLabel.text))
		{
			this.timeLabel.text = timeText;
			if (residualSeconds < 10)
			{
				this.timeLabel.GetComponent<AudioSource>().Play();
				this.timeLabel.color = Color.red;
			}
		}
	}
}
