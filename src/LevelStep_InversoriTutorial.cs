/*
 * A landing step that completes once the aircraft is landed, at a base or a hangar, at the named
 * target. On Init it chooses the brake and throttle controls for the current panel layout and
 * highlights them. Its StopTutorial override removes those same highlights.
 */
using UnityEngine;

public class LevelStep_InversoriTutorial : LevelStep
{

    /// <summary>
    /// Compared against AtterratoIn to decide where the landing has to happen.
    /// </summary>
    private string target;
    /// <summary>
    /// The highlight verb for the brake control, which panel 2 changes to "down".
    /// </summary>
    private string brakeVerb = "brake";
    private SingleControlManager brakeControl = null;
    private SingleControlManager inversoriControl = null;

    public LevelStep_InversoriTutorial(TextMessageEntity me, string _target)
        : base( me )
    {
        target = _target;
    }

    public override bool isAccomplished()
    {
        return ((Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOBASE ||
            Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR)
            && Level.ActiveLevel.ActiveAircraft.AtterratoIn.Equals(target));
    }

    public override void Init()
    {
        int idx = Level.ActiveLevel.CurrentPanelIndex;

        // Panel 1 sets only the engine control and no brake, while index 3 and any unlisted index
        // set neither control.
        if (idx == 0)
        {
            brakeControl = Manager.instance.getControl("0_Gear_And_AirBrakeBR");
            inversoriControl = Manager.instance.getControl("0_Throttle");
        }
        else if (idx == 1)
        {
            inversoriControl = Manager.instance.getControl("1_Engine1");
        }
        else if (idx == 2)
        {
            brakeControl = Manager.instance.getControl("2_SimpleBrakeBR");
            brakeVerb = "down";
            inversoriControl = Manager.instance.getControl("2_Throttle");
        }
        else if (idx == 4)
        {
            brakeControl = Manager.instance.getControl("4_Gear_And_AirBrakeBR");
            inversoriControl = Manager.instance.getControl("4_Throttle");
        }
        else if (idx == 5)
        {
            brakeControl = Manager.instance.getControl("5_Gear_And_AirBrakeBR");
            inversoriControl = Manager.instance.getControl("5_Throttle");
        }

        // The null checks skip any control that the panel index left unset.
        if (brakeControl != null)
            brakeControl.Evidence(brakeVerb);
        if (inversoriControl != null)
            inversoriControl.Evidence("down");
    }

    protected override void StopTutorial()
    {
        // StopTutorial clears exactly the controls that Init highlighted.
        if (brakeControl != null)
            brakeControl.StopEvidence();
        if (inversoriControl != null)
            inversoriControl.StopEvidence();
    }
}
