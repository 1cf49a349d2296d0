using UnityEngine;

public class LevelStep_Do : LevelStep
{
	public delegate void StepAction();
	StepAction action = null;

	public LevelStep_Do(StepAction _action) : base((TextMessageEntity)null)
	{
		this.action = _action;
	}

	public override void Init()
	{
		// Skips base.Init, so initTime and other base setup are not done here; the action runs
		// once when the step starts.
		this.action();
	}
}

public class LevelStep_Wait : LevelStep
{
	float waitTime = 1.0f;

	public LevelStep_Wait(float wait)
	{
		this.waitTime = wait;
	}

	/// <summary>
	/// Strictly greater, so a wait of 0 still needs time to advance past initTime.
	/// </summary>
	public override bool isAccomplished()
	{
		return Time.time - this.initTime > this.waitTime;
	}
}

public class LevelStep_Success : LevelStep
{
	public LevelStep_Success(TextMessageEntity _message) : base(_message)
	{
	}

	public LevelStep_Success(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
	}

	public override void Init()
	{
		// Music and timer are switched off before base.Init shows the success message.
		GUI_Alarm_Manager.instance.alarmMusicEnabled = false;
		BackgroundMusicManager.FadeToMusic(1);
		Level.ActiveLevel.timerEnabled = false;
		base.Init();
	}
}
