using UnityEngine;

/// <summary>
/// One step of a mission: it shows its radio message when it starts, highlights the control the
/// pilot has to use, and tells the level when it is accomplished. The plain step passes as soon as
/// its message has been read (the level waits for the message before advancing).
/// </summary>
public class LevelStep
{
	public TextMessageEntity message;
	public int levelPhaseID;
	public string tutorialControlName;
	public string tutorialVerb;
	public TextMessagePool solicitMessagesPool;

	/// <summary>
	/// float.MaxValue until the step starts.
	/// </summary>
	public float initTime = float.MaxValue;

	/// <summary>
	/// A clip from Resources played when the step starts, delayFromStart seconds after Init; the
	/// message follows delayFromAudioClip seconds after the clip.
	/// </summary>
	public string audioClipName;
	public float delayFromStart = 0f;
	public float delayFromAudioClip = 0f;

	public LevelStep()
	{
	}

	public LevelStep(TextMessageEntity _message)
	{
		message = _message;
	}

	public LevelStep(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb)
	{
		message = _message;
		tutorialControlName = _tutorialControlName;
		tutorialVerb = _tutorialVerb;
	}

	public LevelStep(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool)
	{
		message = _message;
		tutorialControlName = _tutorialControlName;
		tutorialVerb = _tutorialVerb;
		solicitMessagesPool = _solicitMessagesPool;
	}

	/// <summary>
	/// Starts the step: the clip, the radio message and the highlight of the tutorial control.
	/// </summary>
	public virtual void Init()
	{
		initTime = Time.time;

		if (!string.IsNullOrEmpty(audioClipName))
		{
			Level.ActiveLevel.StartCoroutine(PlayClipThenMessage());
		}
		else if (message != null)
		{
			message.Display();
		}

		SingleControlManager control = getTutorialControl();
		if (control != null)
		{
			control.Evidence(tutorialVerb);
		}
	}

	private System.Collections.IEnumerator PlayClipThenMessage()
	{
		// Until the message shows, the radio counts as busy, so the step cannot pass before it.
		if (message != null)
		{
			Manager.instance.GUIMessage.DisplayMessage(string.Empty, delayFromStart + delayFromAudioClip + 0.1f, message.expression, false);
		}
		if (delayFromStart > 0f)
		{
			yield return new WaitForSeconds(delayFromStart);
		}
		AudioClip clip = Resources.Load<AudioClip>(audioClipName);
		AudioSource source = Level.ActiveLevel.GetComponent<AudioSource>();
		if (source == null)
		{
			source = Level.ActiveLevel.gameObject.AddComponent<AudioSource>();
		}
		if (clip != null)
		{
			source.PlayOneShot(clip);
		}
		if (delayFromAudioClip > 0f)
		{
			yield return new WaitForSeconds(delayFromAudioClip);
		}
		if (message != null)
		{
			message.Display();
		}
	}

	public virtual bool isAccomplished()
	{
		return true;
	}

	/// <summary>
	/// Further reminders of a step, asked while it is not accomplished and the radio is free (the
	/// level shows the step's solicit pool itself).
	/// </summary>
	public virtual void chechForOtherSolicitMessage()
	{
	}

	protected virtual void StopTutorial()
	{
		SingleControlManager control = getTutorialControl();
		if (control != null)
		{
			control.StopEvidence();
		}
	}

	public SingleControlManager getTutorialControl()
	{
		if (string.IsNullOrEmpty(tutorialControlName) || Manager.instance == null)
		{
			return null;
		}
		return Manager.instance.getControl(tutorialControlName);
	}

	/// <summary>
	/// Ends the step: its highlight goes off.
	/// </summary>
	public void Stop()
	{
		StopTutorial();
	}
}

public class LevelStep_Do : LevelStep
{
	public delegate void StepAction();
	StepAction action = null;

	public LevelStep_Do(StepAction _action) : base(null)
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
