// Stand-in for the NGUI UI kit: scroll views (content put back at its start). Not NGUI's code.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    private Vector3 startPosition;
    private bool started;

    protected virtual void Awake() { startPosition = transform.localPosition; started = true; }

    // Scrolls back to the start: the position the view had when it woke.
    public void ResetPosition()
    {
        if (!started) Awake();
        transform.localPosition = startPosition;
    }
}
