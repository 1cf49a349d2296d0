// Stand-in for the NGUI UI kit: sliders (value 0..1, change notification). Not NGUI's code.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UISlider : MonoBehaviour, IScreenText
{
    // The slider whose onChange is running, as callers of a shared handler read it.
    public static UISlider current;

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
            UISlider before = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = before; }
        }
    }

    public string ScreenText => "value " + mValue.ToString("0.00", CultureInfo.InvariantCulture);
}
