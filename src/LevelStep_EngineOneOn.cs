/*
 * Step done as soon as the input manager reports engine switch 0 as on. Every argument is passed
 * unchanged to the base constructor.
 */
using UnityEngine;

public class LevelStep_EngineOneOn : LevelStep
{
	public LevelStep_EngineOneOn(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
	}
		
	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.getEngineSwitch(0);
	}
}
