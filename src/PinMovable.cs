/*
 * Selectable pin with a ValidArea value and no-op, always-valid position hooks to override.
 */
using UnityEngine;

public class PinMovable : PinSelectable
{
    public float ValidArea = 1.0f;

    public virtual void PositionChanged()
    {
    }

    public virtual bool IsPositionValid()
    {
        return true;
    }
}
