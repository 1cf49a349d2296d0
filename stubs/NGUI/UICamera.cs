// Stand-in for the NGUI UI kit: the UI camera's input state (control scheme, selection). Not NGUI's code.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ControlScheme { Mouse, Touch, Controller }

    public static ControlScheme currentScheme = ControlScheme.Touch;

    private static GameObject mSelected;

    // A change of selection tells the old object OnSelect(false) and the new one OnSelect(true).
    public static GameObject selectedObject
    {
        get => mSelected ? mSelected : null;
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            if (value) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }
}
