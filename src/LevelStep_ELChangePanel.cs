/*
 * Tutorial step completed once the active level's current panel equals the target index, and it
 * optionally calls showPanelSelector(false, false) at that moment.
 */
using UnityEngine;

public class LevelStep_ELChangePanel: LevelStep
{
	private bool lockPanelAfterChange;
	private int PanelTarget;
	
	public LevelStep_ELChangePanel (TextMessageEntity me, int _PanelIndexTarget, bool _lockPanelAfterChange) : base(me)
	{
		PanelTarget = _PanelIndexTarget;
		lockPanelAfterChange = _lockPanelAfterChange;
		// Indices 3 and above use the left switch with the verb offset by 3, so index 4 gives
		// "Tut1". Lower indices use the right switch with the index unchanged.
		if(PanelTarget>=3){
			tutorialControlName = "SwitchL";
			tutorialVerb = "Tut" + (PanelTarget-3).ToString();
		}else{
			tutorialControlName = "SwitchR";
			tutorialVerb = "Tut" + (PanelTarget).ToString();
		}
		solicitMessagesPool = new TextMessagePool(20,new TextMessageEntity[]{ TextMessageEntity.CreateLocalized(string.Format("msg_panel_sol_a{0}",PanelTarget)), 
			TextMessageEntity.CreateLocalized(string.Format("msg_panel_sol_b{0}",PanelTarget))});
	}
	
	public override bool isAccomplished()
	{
		bool output = Level.ActiveLevel.CurrentPanelIndex == PanelTarget;
		if(output && lockPanelAfterChange){
            Manager.instance.showPanelSelector(false, false);
        }
		return output;
	}
}
