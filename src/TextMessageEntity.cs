using UnityEngine;

/// <summary>
/// One radio message: its text (localized when created) and the face the speaker shows.
/// </summary>
public class TextMessageEntity
{
	public enum Expression
	{
		Normal
	}

	/// <summary>
	/// The face sprite shown when no other is asked for.
	/// </summary>
	public static string DefaultExpression = "Normal";

	/// <summary>
	/// Seconds the message stays on the radio after it has been typed, to be read.
	/// </summary>
	const float readingTime = 1.5f;

	public string text;
	public string expression;

	public TextMessageEntity(string _text, string _expression)
	{
		text = _text;
		expression = _expression;
	}

	public static TextMessageEntity CreateLocalized(string key)
	{
		return CreateLocalized(key, Expression.Normal);
	}

	public static TextMessageEntity CreateLocalized(string key, Expression _expression)
	{
		return new TextMessageEntity(Localization.Get(key), _expression.ToString());
	}

	/// <summary>
	/// Types the message on the radio; it stays busy for the typing plus the reading time.
	/// </summary>
	public void Display()
	{
		GUIMessage radio = Manager.instance.GUIMessage;
		float duration = text.Length / radio.CharsPerSecond + radio.radioEffectTimeMarginBefore + readingTime;
		radio.DisplayMessage(text, duration, expression, true);
	}
}
