/*
 * Runs a two-phase fade on this object's UIPanel, timed by real time so it still moves while
 * Time.timeScale is 0. CrossFade seeds the state, and Update then steps from 0 to 1 to 2,
 * messaging Target with CrossFadeMiddle at the turn and CrossFadeEnd at the finish. With ModeIn
 * the panel dips from opaque and comes back, ending with this component disabled. Otherwise it
 * rises from transparent and fades out again, ending with the GameObject deactivated.
 */
using UnityEngine;

public class MenuCrossFade : MonoBehaviour
{
    public GameObject Target;
    public bool ModeIn;

    /// <summary>
    /// Phase of the fade: 0 is the first fade, 1 is the second fade, 2 is done.
    /// </summary>
    private int step;
    private UIPanel panel;
    private float lastrealtime;

    public void CrossFade()
    {
        // Resets the clock so the first frame's delta does not include the idle time before the
        // fade.
        lastrealtime = Time.realtimeSinceStartup;
        step = 0;
        panel = GetComponent<UIPanel>();
        if (ModeIn)
        {
            panel.alpha = 1f;
            enabled = true;
        }
        else
        {
            panel.alpha = 0f;
            gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        // Unscaled frame time, measured by hand from realtimeSinceStartup.
        float realDelta = Time.realtimeSinceStartup - lastrealtime;
        lastrealtime = Time.realtimeSinceStartup;
        
        if (ModeIn)
        {
            if (step == 0 && panel != null)
            {
                if (panel.alpha > 0.3f)
                {
                    // Exponential approach: at 60 fps realDelta is about 0.0167, so t is about
                    // 0.17 and alpha 1 drops to about 0.83 on the first frame. Lerp never reaches
                    // 0, hence the 0.3 threshold.
                    panel.alpha = Mathf.Lerp(panel.alpha, 0f, realDelta * 10f);
                }
                else
                {
                    if (Target != null)
                    {
                        Target.SendMessage("CrossFadeMiddle", null, SendMessageOptions.DontRequireReceiver);
                    }
                    step = 1;
                }
            }
            else if (step == 1)
            {
                if (panel.alpha < 0.9f)
                {
                    panel.alpha = Mathf.Lerp(panel.alpha, 1f, realDelta * 7f);
                }
                else
                {
                    step = 2;
                    // Snaps to the exact end value that the Lerp only approaches.
                    panel.alpha = 1f;
                    enabled = false;
                    if (Target != null)
                    {
                        Target.SendMessage("CrossFadeEnd", null, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
        else if (step == 0 && panel != null)
        {
            // Fade-in for the non-ModeIn case; the 0.95 threshold ends the exponential approach.
            if (panel.alpha < 0.95f)
            {
                panel.alpha = Mathf.Lerp(panel.alpha, 1f, realDelta * 15f);
            }
            else
            {

                if (Target != null)
                {
                    Target.SendMessage("CrossFadeMiddle", null, SendMessageOptions.DontRequireReceiver);
                }
                step = 1;
            }
        }
        else if (step == 1)
        {
            if (panel.alpha > 0.1f)
            {
                panel.alpha = Mathf.Lerp(panel.alpha, 0f, realDelta * 9f);
            }
            else
            {
                step = 2;
                panel.alpha = 0f;
                // Deactivating the object also stops Update, which ends the cycle.
                gameObject.SetActive(false);
                if (Target != null)
                {
                    Target.SendMessage("CrossFadeEnd", null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
