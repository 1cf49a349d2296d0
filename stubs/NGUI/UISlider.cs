// Stand-in for the NGUI UI kit: sliders (value 0..1, change notification). Not NGUI's code.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UISlider : MonoBehaviour, IScreenText
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get => mValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }

    public string ScreenText => "value " + mValue.ToString("0.00", CultureInfo.InvariantCulture);
}
