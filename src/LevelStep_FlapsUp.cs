/*
 * Step done once Flaps is at or below 0.001, so a value that is not exactly zero still passes. The
 * two constructors differ only in whether a hint pool is given.
 */
using UnityEngine;

public class LevelStep_FlapsUp : LevelStep
{

	public LevelStep_FlapsUp(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
		
	}

	public LevelStep_FlapsUp(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
		
	}
	
	public override bool isAccomplished()
	{
		return  Level.ActiveLevel.ActiveAircraft.Flaps <= 0.001f;
	}

}
