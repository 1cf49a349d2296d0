/*
 * Adds a virtual no-op Click hook to PinBase for subclasses to override.
 */
using UnityEngine;
public class PinClickable : PinBase
{
    public virtual void Click()
    {

    }

}
