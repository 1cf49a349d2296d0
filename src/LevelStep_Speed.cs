/*
 * Step done once the speed falls below 150. The shorter constructor passes a null solicit pool to
 * the base; the longer one passes the pool it is given.
 */
using UnityEngine;

public class LevelStep_Speed : LevelStep
{
	//
	// Construction
	//

	public LevelStep_Speed (TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb)
		: base(_message, _tutorialControlName, _tutorialVerb, null)
	{
	}

	public LevelStep_Speed (TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool)
		: base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
	}
	//
	// LevelStep methods

	public override bool isAccomplished ()
	{
		return StateManager.ActiveStateManager.Speed < 150f;
	}
}
