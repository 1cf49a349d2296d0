/*
 * Mission level that records results. It takes the mission from Master.currentPlayBox before the
 * base Awake, saves a success before the win summary, and saves a try before the game-over
 * summary.
 */
using UnityEngine;
using System.Collections;

public class Level_BaseMission : Level_Replay {
	float startTime;
	protected MissionSummary mission;
	
	public Level_BaseMission() : base()
	{

	}
	
    protected override void Awake()
    {
		mission = Master.currentPlayBox.mission;
        base.Awake();
    }
    
    public override void InitMission(){
		startTime = Time.time;
		base.InitMission();
	}
	
      	
    public override void ShowWinSummary()
    {
		mission.SaveSuccess();	
        base.ShowWinSummary();
    }
    
    public override void ShowGameOverSummary()
    {
		mission.SaveTry();
        base.ShowGameOverSummary();
    }

    IEnumerator saveStat(bool success)
    {
        yield return null;
 	
    }
}
