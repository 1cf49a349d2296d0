/*
 * Selectable map pin for a scenario object that shows one of three visuals: GoSelected while
 * selected, otherwise GoNormal with its labels when zoomDetailed is true, or GoMini when it is
 * false. The Selected setter switches visuals at once. Update reapplies the zoom choice every
 * frame only while the pin is unselected, so a selected pin keeps its selected look at any zoom.
 */
using UnityEngine;

public class PinScenarioObject : PinSelectable
{

    public GameObject GoMini;

    /// <summary>
    /// Hides the normal, mini and label objects before the first frame; GoSelected is left as it
    /// is.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        GoNormal.SetActive(false);
        if (Title != null) Title.SetActive(false);
        if (Description != null) Description.SetActive(false);
        GoMini.SetActive(false);
    }

    protected override void Start()
    {
        // All three visuals are turned about z by the negative of MapPin.Angle.
        GoNormal.transform.localEulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
        GoMini.transform.localEulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
        GoSelected.transform.localEulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
        string s = MapPin.Description;
        if (!string.IsNullOrEmpty(s) && s.Length > 20)
        {
            s = s.Substring(0, 18) + "..";
        }
        // Applies the initial visuals once so the pin is correct before Update first runs.
        if (!Selected)
        {
            if (zoomDetailed)
            {
                GoNormal.SetActive(true);
                if (Title != null) Title.SetActive(true);
                if (Description != null) Description.SetActive(true);
                GoMini.SetActive(false);
            }
            else
            {
                GoNormal.SetActive(false);
                if (Title != null) Title.SetActive(false);
                if (Description != null) Description.SetActive(false);
                GoMini.SetActive(true);
            }
        }
        else
        {
            GoSelected.SetActive(true);
            GoNormal.SetActive(false);
            GoMini.SetActive(false);
            if (Title != null) Title.SetActive(true);
            if (Description != null) Description.SetActive(true);
        }
    }

    public override bool Selected
    {
        get
        {
            return base.Selected;
        }

        set
        {
            // Writes the base field directly and then swaps visuals; the getter still reads
            // through base.Selected.
            selected = value;
            if (selected)
            {
                GoSelected.SetActive(true);
                GoNormal.SetActive(false);
                GoMini.SetActive(false);
                if (Title != null) Title.SetActive(true);
                if (Description != null) Description.SetActive(true);
            }
            else
            {
                // On deselect, the zoom state picks between the normal and mini visuals, the same
                // way Update does.
                GoSelected.SetActive(false);
                if (zoomDetailed)
                {
                    GoNormal.SetActive(true);
                    if (Title != null) Title.SetActive(true);
                    if (Description != null) Description.SetActive(true);
                    GoMini.SetActive(false);
                }
                else
                {
                    GoNormal.SetActive(false);
                    if (Title != null) Title.SetActive(false);
                    if (Description != null) Description.SetActive(false);
                    GoMini.SetActive(true);
                }
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        // Selected pins are skipped so the zoom state cannot replace their selected visuals.
        if (!Selected)
        {
            if (zoomDetailed)
            {
                GoNormal.SetActive(true);
                if (Title != null) Title.SetActive(true);
                if (Description != null) Description.SetActive(true);
                GoMini.SetActive(false);
            }
            else
            {
                GoNormal.SetActive(false);
                if (Title != null) Title.SetActive(false);
                if (Description != null) Description.SetActive(false);
                GoMini.SetActive(true);
            }
        }
    }
}
