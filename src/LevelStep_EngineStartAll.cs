/*
 * Step done only when engines 0 to 3 of the active aircraft all report Started. Both constructors
 * build a throttle warning pool and a solicit pool, and the second can skip either one. The
 * warning is attempted while Potenza is above zero.
 */
using UnityEngine;

/// <summary>
/// Level step per accendere tutti i motori
/// </summary>
public class LevelStep_EngineStartAll : LevelStep
{
	private TextMessagePool noPower;
	
	public LevelStep_EngineStartAll(TextMessageEntity _message) : base(_message)
	{
		noPower = new TextMessagePool(14,new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_power_a"),TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_power_b")});
		solicitMessagesPool = new TextMessagePool(14,new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_sol_a"),TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_sol_b")});
	}
	
	public LevelStep_EngineStartAll(TextMessageEntity _message, bool showPowerAlert, bool showSolicit) : base(_message)
	{
		// With showPowerAlert false, noPower stays null, which chechForOtherSolicitMessage checks
		// before use. With showSolicit false, solicitMessagesPool keeps whatever the base
		// constructor set.
		if(showPowerAlert)noPower = new TextMessagePool(14,new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_power_a"),TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_power_b")});
		if(showSolicit)solicitMessagesPool = new TextMessagePool(14,new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_sol_a"),TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_sol_b")});
	}
	
	public override bool isAccomplished()
	{		
		// The indices are fixed, so the aircraft's engine collection needs at least four entries.
		return (Level.ActiveLevel.ActiveAircraft.goEngineManager[0].CurrentEngineState == Engine.EngineState.Started)
			&&(Level.ActiveLevel.ActiveAircraft.goEngineManager[1].CurrentEngineState == Engine.EngineState.Started)
			&&(Level.ActiveLevel.ActiveAircraft.goEngineManager[2].CurrentEngineState == Engine.EngineState.Started)
			&&(Level.ActiveLevel.ActiveAircraft.goEngineManager[3].CurrentEngineState == Engine.EngineState.Started);
	}
	
	public override void chechForOtherSolicitMessage ()
	{
		if(noPower!=null && InputManager.ActiveInputManager.Potenza>0)noPower.ShowIfCan();	
	}
}
