/*
 * Step for the RN123 aircraft that waits for its nose to open, its Pedana to open, or both to be
 * closed, depending on the ControlType given. Init caches the active aircraft, and isAccomplished
 * queries it.
 */
using UnityEngine;

public class LevelStep_RN123_Options : LevelStep
{

    ControlType controllo;

    public enum ControlType { MUSO_APERTO, PEDANA_APERTA, TUTTO_CHIUSO };

    private Aircraft_RN123 aircraft;

    public LevelStep_RN123_Options(TextMessageEntity _message, ControlType _controllo, string _tutorialControlName, string _tutorialVerb = "SELECT/DESELECT") : base(_message, _tutorialControlName, _tutorialVerb)
    {
        controllo = _controllo;
    }

    public LevelStep_RN123_Options(TextMessageEntity _message, ControlType _controllo) : base(_message)
    {
        controllo = _controllo;
    }

    public override void Init()
    {
        // The as cast requires the active aircraft to be an Aircraft_RN123, because isAccomplished
        // calls its methods without a null check.
        aircraft = Level.ActiveLevel.ActiveAircraft as Aircraft_RN123;

        base.Init();
    }

    public override bool isAccomplished()
    {


        if (controllo == ControlType.MUSO_APERTO)
        {

            // The highlight stops as soon as option A is on, even before NoseIsOpened reports
            // true.
            if (InputManager.ActiveInputManager.isAircraftOptionAOn)
            {
                Manager.instance.getControl("4_Nose").StopEvidence();
            }

            return aircraft.NoseIsOpened();
        }

        if (controllo == ControlType.PEDANA_APERTA)
        {
            if (InputManager.ActiveInputManager.isAircraftOptionBOn)
            {
                Manager.instance.getControl("4_Pedana").StopEvidence();
            }

            return aircraft.PedanaIsOpened();
        }

        if (controllo == ControlType.TUTTO_CHIUSO)
        {
            return aircraft.NoseIsClosed() && aircraft.PedanaIsClosed();
        }

        // A control type not handled above never completes.
        return false;
    }
}
