using UnityEngine;

/// <summary>
/// A map pin that can be selected: GoSelected shows instead of GoNormal while it is.
/// </summary>
public class PinSelectable : PinBase
{
    public GameObject GoNormal;
    public GameObject GoSelected;

    protected bool selected = false;

    protected virtual void Awake()
    {
        GoSelected.SetActive(selected);
    }

    protected virtual void Start()
    {
        Selected = selected;
    }

    public virtual bool Selected
    {
        get
        {
            return selected;
        }

        set
        {
            selected = value;
            GoSelected.SetActive(selected);
            GoNormal.SetActive(!selected);
        }
    }
}
