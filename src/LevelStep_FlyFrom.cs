/*
 * A level step that completes once the aircraft is farther than a set distance from the mission
 * point. While the compass target reports that the heading is not correct to escape, it nudges the
 * pilot with one of three messages.
 */
using UnityEngine;

public class LevelStep_FlyFrom : LevelStep
{
	private float Distance;

	private TextMessagePool headingControl;

	public LevelStep_FlyFrom(TextMessageEntity _message, float _distance) : base(_message)
	{
		this.message = _message;
		this.tutorialControlName = null;
		this.tutorialVerb = null;
		this.solicitMessagesPool = null;
		this.Distance = _distance;
		this.headingControl = new TextMessagePool(20f, new TextMessageEntity[]
		{
			TextMessageEntity.CreateLocalized("msg_flyfrom_sol_a", TextMessageEntity.Expression.Normal),
			TextMessageEntity.CreateLocalized("msg_flyfrom_sol_b", TextMessageEntity.Expression.Normal),
			TextMessageEntity.CreateLocalized("msg_flyfrom_sol_c", TextMessageEntity.Expression.Normal)
		});
	}

	public override bool isAccomplished()
	{
		// The comparison is strictly greater, so at exactly Distance the step is not yet
		// accomplished.
		return StateManager.ActiveStateManager.DistanceForMissionPoint() > this.Distance;
	}

	public override void chechForOtherSolicitMessage()
	{
		if (!GUI_Compass_Target.hasCorrectHeadingToEscape())
		{
			this.headingControl.ShowIfCan();
		}
	}
}
