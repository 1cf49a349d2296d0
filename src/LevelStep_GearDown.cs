/*
 * Step that waits for the landing gear to reach DOWN. The first time it sees the gear moving down,
 * it stops the tutorial, and tutorialStopped keeps that call from repeating. While the step runs,
 * speeds above 150 bring up a too-fast hint. Both constructors build the same two pools; one uses
 * a fixed control name and verb, the other takes them as arguments.
 */
using UnityEngine;

public class LevelStep_GearDown : LevelStep
{
	//
	// Construction
	//
	public LevelStep_GearDown (TextMessageEntity _message) : base(_message)
	{
		tutorialControlName = "0_Gear_And_AirBrakeBR";
		tutorialVerb = "gear";

		solicitMessagesPool = new TextMessagePool(20,
		                                          new TextMessageEntity[]
		                                          {
			TextMessageEntity.CreateLocalized("msg_geardown_sol_a"),
			TextMessageEntity.CreateLocalized("msg_geardown_sol_b")
		});

		tooSpeed = new TextMessagePool(20,
		                               new TextMessageEntity[]
		                               {
			TextMessageEntity.CreateLocalized("msg_geardown_sol_toospeed")
		});
	}
	public LevelStep_GearDown (TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message)
	{
		tutorialControlName = _tutorialControlName;
		tutorialVerb = _tutorialVerb;

		solicitMessagesPool = new TextMessagePool(20,
		                                          new TextMessageEntity[]
		                                          {
			TextMessageEntity.CreateLocalized("msg_geardown_sol_a"),
			TextMessageEntity.CreateLocalized("msg_geardown_sol_b")
		});
		
		tooSpeed = new TextMessagePool(20,
		                               new TextMessageEntity[]
		                               {
			TextMessageEntity.CreateLocalized("msg_geardown_sol_toospeed")
		});
	}
	//
	// Private members
	//

	// Solicit message
	private TextMessagePool tooSpeed;
	
	// Indica si ya lanzó la demo
	private bool tutorialStopped;

	//
	// LevelStep overrides
	//
	public override bool isAccomplished() 
	{
		if (!tutorialStopped && Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.TODOWN)
		{
			StopTutorial();
			tutorialStopped = true;
		}
		
		return Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.DOWN;
	}
	
	public override void chechForOtherSolicitMessage()
	{
		// 150 is the same limit LevelStep_Speed uses as its target.
		if (StateManager.ActiveStateManager.Speed > 150f)
		{
			tooSpeed.ShowIfCan();
		}
	}
}
