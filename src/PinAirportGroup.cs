/*
 * Clickable map pin for an airport group that swaps between full and mini visuals by zoom state
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinAirportGroup : PinClickable
{
    public GameObject GoNormal;
    public GameObject GoMini;

    public override void Click()
    {
        // SendMessage passes this GameObject's name to the ViewAirportList method of the active
        // menu view.
        MenuMaster.instance.ActiveMenuView.SendMessage("ViewAirportList", gameObject.name);
    }

    protected override void Update()
    {

        base.Update();
        // Reads zoomDetailed after base.Update has run.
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
