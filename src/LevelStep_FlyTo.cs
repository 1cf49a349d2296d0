/*
 * Step done when the distance to the mission point drops below Distance. It sets no tutorial
 * control, verb or solicit pool, and instead offers a heading hint from its own pool while the
 * compass reports a wrong heading.
 */
using UnityEngine;

public class LevelStep_FlyTo : LevelStep
{
	//
	// Construction
	//

	public LevelStep_FlyTo (TextMessageEntity _message, float _distance) : base(_message)
	{
		message = _message;
		
		tutorialControlName = null;
		tutorialVerb = null;
		solicitMessagesPool = null;

		Distance = _distance;
		
		headingControl = new TextMessagePool(20, 
		                                     new TextMessageEntity[]
		                                     {
				TextMessageEntity.CreateLocalized("msg_flyto_sol_a"),
				TextMessageEntity.CreateLocalized("msg_flyto_sol_b"),
				TextMessageEntity.CreateLocalized("msg_flyto_sol_c"),
			});
	}
	
	// static info
	private float Distance;
	
	private TextMessagePool headingControl;
	//
	// LevelStep overrides
	//
	public override bool isAccomplished() 
	{
		// The comparison is strict, so at exactly Distance the step is not yet done.
		return StateManager.ActiveStateManager.DistanceForMissionPoint() < Distance;
	}
	
	public override void chechForOtherSolicitMessage()
	{
		if (!GUI_Compass_Target.hasCorrectHeading())
		{
			headingControl.ShowIfCan();
		}
	}
}
