using UnityEngine;

/// <summary>
/// Slalom gates: each SlalomPathCollider the aircraft's nose passes notifies this controller. Gates
/// count in their order: passing a gate ahead of the next one leaves those between it missed, and a
/// missed gate passed later counts nothing. The value is the number of gates counted; the challenge
/// is completed at the last gate or when the time is over.
/// </summary>
public class ChallengerController_Slalom : ChallengerController
{
    public static ChallengerController_Slalom instance;

    /// <summary>
    /// The index of the gate to pass next (it pulses).
    /// </summary>
    public int nextRectIndex = 0;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The target is every gate of the level.
    /// </summary>
    protected override void Start()
    {
        targetValue = FindObjectsOfType<SlalomPathCollider>().Length;
        base.Start();
    }

    public void notifyPass(int index, int total)
    {
        targetValue = total;
        if (index < nextRectIndex)
        {
            return;
        }
        finalValue += 1;
        nextRectIndex = index + 1;
        formatValue(finalValue, guiChallenger.currentValue);
        guiChallenger.addValue.text = "+1";
        if (nextRectIndex >= total)
        {
            isCompleted = true;
        }
    }

    public override void Update()
    {
        if (getResidualTime() == 0)
        {
            isCompleted = true;
        }
        else
        {
            base.Update();
        }
    }
}
