/*
 * Landing tutorial step that ends when the active aircraft is on the ground, or landed at base, at
 * the named target. While it runs, chechForOtherSolicitMessage reads the navigation state and
 * picks corrective hints. Each kind of hint has its own TextMessagePool, so each is shown or held
 * back by its own ShowIfCan.
 */
using UnityEngine;

public class LevelStep_ELLandingAirbaseTutorial : LevelStep
{
	private string target;
	TextMessagePool tooSpeed;
	TextMessagePool lowSpeed;
	TextMessagePool tooAlt;
	TextMessagePool lowAlt;
	TextMessagePool tooVSpeed;
	TextMessagePool noILS;
	TextMessagePool inLine;
	
	public LevelStep_ELLandingAirbaseTutorial(TextMessageEntity me, string _target) : base(me)
	{
		target = _target;
		tooSpeed = new TextMessagePool (15f, new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_toospeed")});
		lowSpeed = new TextMessagePool (15f, new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_lowspeed")});
		tooAlt = new TextMessagePool (15f, new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_tooalt")});
		lowAlt = new TextMessagePool (15f, new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_lowalt")});
		tooVSpeed = new TextMessagePool (25f, new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_toovspeed"),TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_toovspeed_a")});						
		noILS = new TextMessagePool (35f, new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_noILS")});
		inLine = new TextMessagePool (35f, new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_ok")});
	}
	public override bool isAccomplished ()
	{
		// Both ground states count, but only when AtterratoIn equals target, so touching down
		// anywhere else does not finish the step.
		return (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA || Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOBASE) && Level.ActiveLevel.ActiveAircraft.AtterratoIn == target;
	}

	public override void chechForOtherSolicitMessage ()
	{
		RW_NavigationState state =RW_NavigationManager.instance.NavigationState;
		
		// Speed and altitude hints apply only with a selected mission target, in range and
		// aligned. The tests run in order, so only the first deviation found produces a hint.
		if(StateManager.ActiveStateManager.missionTargetSelected && state.isInRange && state.isAlignedForLanding){   		   	
			// Example: targetSpeed 150 and Speed 120 differ by 30, which is above 20, so the
			// too-slow pool is used. A speed gap within ±20 falls through to the altitude tests,
			// and an altitude gap within ±150 reaches the on-track message.
			if(state.targetSpeed-StateManager.ActiveStateManager.Speed>20)lowSpeed.ShowIfCan();
			else if(state.targetSpeed-StateManager.ActiveStateManager.Speed<-20) tooSpeed.ShowIfCan();
			else if(state.targetAltitude-StateManager.ActiveStateManager.Altitude>150)lowAlt.ShowIfCan();
			else if(state.targetAltitude-StateManager.ActiveStateManager.Altitude<-150) tooAlt.ShowIfCan();
   		   	else inLine.ShowIfCan();			
		} else if(!state.isAlignedForLanding){
			// Used whenever the aircraft is not aligned, even with no target selected or out of
			// range.
			noILS.ShowIfCan();	
		}
		// Checked apart from the branches above, so the vertical-speed hint can be attempted in
		// the same call as another hint.
		if(StateManager.ActiveStateManager.VerticalSpeed<-30.48f) tooVSpeed.ShowIfCan();
	}
}
