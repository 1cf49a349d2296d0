/*
 * Gear step done when the landing gear state is UP. The constructor sets its own tutorial control,
 * verb and solicit hint pool.
 */
using UnityEngine;

public class LevelStep_GearUp : LevelStep
{
	public LevelStep_GearUp(TextMessageEntity _message) : base(_message)
	{
		tutorialControlName="2_GearSwitch";
		tutorialVerb="click0";
		solicitMessagesPool = new TextMessagePool(20,new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_01_gear_sol_a"),TextMessageEntity.CreateLocalized("msg_mss_01_gear_sol_b")});
	}
	
	public override bool isAccomplished()
	{
		return Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.UP;
	}
}
