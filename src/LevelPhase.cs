/*
 * Holds one phase's level steps and stamps each step added through Add with the phase ID.
 */
using UnityEngine;

public class LevelPhase : System.Collections.Generic.List<LevelStep>
{
	int levelPhaseID;

	public LevelPhase(int _id)
	{
		this.levelPhaseID = _id;
	}

	new public LevelStep Add(LevelStep step)
	{
		step.levelPhaseID = this.levelPhaseID;
		base.Add(step);
		return step;
	}
}
