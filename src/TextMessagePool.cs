using UnityEngine;

/// <summary>
/// Reminders of a step, said in turn: one is shown when the radio is free and the pool has kept
/// silent for its interval, counted from the first time it is asked.
/// </summary>
public class TextMessagePool
{
	private float interval;
	private TextMessageEntity[] messages;
	private int nextMessage = 0;
	private float nextTime = -1f;

	public TextMessagePool(float _interval, params TextMessageEntity[] _messages)
	{
		interval = _interval;
		messages = _messages;
	}

	public void ShowIfCan()
	{
		if (messages == null || messages.Length == 0 || Manager.instance.GUIMessage.isProcessingAMessage())
		{
			return;
		}

		if (nextTime < 0f)
		{
			nextTime = Time.time + interval;
			return;
		}

		if (Time.time >= nextTime)
		{
			messages[nextMessage].Display();
			nextMessage = (nextMessage + 1) % messages.Length;
			nextTime = Time.time + interval;
		}
	}
}
