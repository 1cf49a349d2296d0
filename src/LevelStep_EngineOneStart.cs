/*
 * Step that waits for one engine, chosen by index, to reach the Started state. The three
 * constructors differ only in what they forward to the base, and each calls Initialize to store
 * the index and build the hint pools. Init must run before isAccomplished or the hint check,
 * because it looks up the Engine object that both of them read.
 */
using UnityEngine;

/// <summary>
/// Level step per accendere il primo motore.
/// </summary>
public class LevelStep_EngineOneStart : LevelStep
{
	private int engineIndex;	
	private TextMessagePool wrongTime_Low;
	private TextMessagePool wrongTime_high;
	private TextMessagePool engineOn;
	private Engine engine;
	
	public LevelStep_EngineOneStart(TextMessageEntity _message, int _engineIndex, string _tutorialControlName, string _tutorialVerb, TextMessagePool _solicitMessagesPool) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool){
		Initialize (_engineIndex);
	}
	public LevelStep_EngineOneStart(TextMessageEntity _message, int _engineIndex, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb){
		Initialize (_engineIndex);
	}
	public LevelStep_EngineOneStart(TextMessageEntity _message, int _engineIndex) : base(_message){
		Initialize (_engineIndex);
	}
	
	public override void Init()
	{
		// The engine is taken from the aircraft active when Init runs, before base Init.
		engine = Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex];
		base.Init ();
	}
	
	private void Initialize(int _engineIndex)
	{
		engineIndex = _engineIndex;
		wrongTime_Low = new TextMessagePool(14,new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_wrongtime_low_a"),TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_wrongtime_low_b")});
		wrongTime_high = new TextMessagePool(14,new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_wrongtime_high_a"),TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_wrongtime_high_b")});
		engineOn = new TextMessagePool(14,new TextMessageEntity[]{TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_no_on")});
	}
		
	public override bool isAccomplished()
	{		
		return (engine.CurrentEngineState == Engine.EngineState.Started);		
	}
	
	public override void chechForOtherSolicitMessage ()
	{
		// The switch hint is independent of the failure hints. LastEngineStartFailure can equal
		// only one of ToLate or ToFast, so at most two pools are tried per call.
		if(!InputManager.ActiveInputManager.getEngineSwitch(engineIndex)) engineOn.ShowIfCan();
		if(engine.LastEngineStartFailure == Engine.EngineStartFailure.ToLate) wrongTime_high.ShowIfCan();
		if(engine.LastEngineStartFailure == Engine.EngineStartFailure.ToFast) wrongTime_Low.ShowIfCan();
	}
	
	protected override void StopTutorial ()
	{
		// Destroys the tutorial control's GameObject when getTutorialControl returns one. With
		// none, nothing happens.
		if(getTutorialControl()!=null){
			GameObject.Destroy(getTutorialControl().gameObject);
		}
	}	
}
