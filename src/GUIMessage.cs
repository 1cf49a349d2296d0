/*
 * Types a message into a label one character at a time, pausing after punctuation, plays a radio
 * sound while typing and later hides the panel. DisplayMessage wraps the text and sets the timers.
 * Update then advances characters each frame against timeForNextChar and switches the audio on or
 * off. Stop and skipMessage move those timers, and isProcessingAMessage reports whether timeEnd
 * has passed.
 */
using UnityEngine;

public class GUIMessage : MonoBehaviour
{
	public UILabel Label;	
	public UISprite Background;
	public SingleControlManager PositionManager;
	public UISprite Bar;
	public UISprite Face;
	
	public float CharsPerSecond = 25;
	public float secondsForDots = 1;
	public float radioEffectTimeMarginBefore = 0.15f;
	public float radioEffectTimeMarginAfter = 0.5f;

	private string messageText;
	private float timeEnd;
	private float timeHide;
	private float duration;
	private bool hideAtEnd;
	private int lastCharsShowed;	
	private float radioEffectTimeActivateTo;
	private SingleControlManager_Hider autoHider;

	// Private members
	private float timeForNextChar;

	//
	// Mono functions

	private void Awake()
	{
		autoHider = GetComponent<SingleControlManager_Hider>();

		if (Localization.language.Equals("chinese", System.StringComparison.OrdinalIgnoreCase))
		{
			// The cast truncates: the default 25 becomes 16 characters per second.
			CharsPerSecond = (int)(CharsPerSecond * 0.65f);
		}
	}

	private void Update() 
	{
		if (messageText == null)
			return;

		// timeHide lies two durations past timeEnd, and the panel only hides if the message asked
		// for it.
		if (hideAtEnd && Time.time >timeHide && !autoHider.isHide)
			autoHider.isHide = true;

		// A loop rather than an if, so a long frame can type several characters at once.
		while (lastCharsShowed < messageText.Length && Time.time > timeForNextChar)
		{
			lastCharsShowed++;

			// Subtracting the overshoot keeps the average rate: at 25 per second, a time of 1.05
			// and a due time of 1.04 give 1.05 + 0.04 - 0.01 = 1.08. A due time of -100 from
			// skipMessage stays negative, so the rest types in one frame.
			timeForNextChar = Time.time + 1f/CharsPerSecond - (Time.time - timeForNextChar);

			Label.text = messageText.Substring(0, lastCharsShowed);

			// Make a pause for dots, comma, interrogations and other alike
			var lastChar = messageText[lastCharsShowed - 1];

			if (lastChar == '.' || lastChar == '!' || lastChar == '?')
			{
				timeForNextChar += secondsForDots;
				// A skipped message (its negative timeForNextChar) adds no pause to timeEnd.
				if (timeForNextChar > 0) timeEnd += secondsForDots;
			}

			else if (lastChar == ',' || lastChar == ':' || lastChar == ';')
			{
				timeForNextChar += secondsForDots * .5f;
				if (timeForNextChar > 0) timeEnd += secondsForDots * .5f;
			}

			// After the last character the radio keeps playing for radioEffectTimeMarginAfter,
			// replacing the end time set by DisplayMessage.
			if (lastCharsShowed == messageText.Length)
				radioEffectTimeActivateTo = Time.time + radioEffectTimeMarginAfter;
		}

		var activateRadioEffect = Time.time < radioEffectTimeActivateTo;

		if (activateRadioEffect && !GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Play();

			// The child "radio-onoff" clip plays each time the radio loop starts.
			transform.Find("radio-onoff").GetComponent<AudioSource>().Play();
		}

		if (!activateRadioEffect && GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Stop();
		}
	}

	//
	// Public methods

	public void DisplayMessage(string _messageText, float _duration)
	{
		DisplayMessage(_messageText, _duration, TextMessageEntity.DefaultExpression, true);
	}

	public void DisplayMessage(string _messageText, float _duration, string _expression, bool _hideAtEnd)
	{
		if (this.gameObject != null)
			this.gameObject.SetActive(true);

		if (Face != null)
			Face.spriteName = _expression;

		if (Label != null)
		{
			Label.text = string.Empty;
			Label.height = 240;
			// The text is wrapped while the label is 240 high, and the wrapped result becomes
			// messageText for Update to type.
			Label.Wrap(_messageText, out messageText);
			Label.height = 120;
		}

		// A duration of zero or less is treated as 2000 seconds.
		this.duration = _duration > 0 ? _duration : 2000;
		this.hideAtEnd = _hideAtEnd;

		if (autoHider != null)
			autoHider.isHide = false;

		// Update final time
		timeEnd = Time.time + duration;
		// For example, a duration of 4 at time 10 gives timeEnd 14 and timeHide 22.
		timeHide = timeEnd + duration * 2;

		// Reset msg
		lastCharsShowed = 0;
		// The first character waits one interval plus the margin, for example 0.04 + 0.15 = 0.19
		// s.
		timeForNextChar = Time.time + 1f/CharsPerSecond + radioEffectTimeMarginBefore;

		radioEffectTimeActivateTo = Time.time + duration;
	}

	/// <summary>
	/// Stop current message if any
	/// </summary>
	public void Stop()
	{
		Label.text = string.Empty;
		// Nothing is left to type, and the radio and isProcessingAMessage end now.
		messageText = string.Empty;
		timeEnd = Time.time;
		radioEffectTimeActivateTo = Time.time;
	}

	public bool isProcessingAMessage()
	{
		return Time.time <= timeEnd;
	}

	public void skipMessage()
	{
		// A negative time makes Update type everything left at once and skip adding punctuation
		// pauses to timeEnd.
		timeForNextChar = -100.0f;
		// The message still counts as processing for half a second.
		timeEnd = Time.time + 0.5f;

		Level.ActiveLevel.ifCanSkipCurrentMessage();
	}
}
