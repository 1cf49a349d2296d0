/*
 * Shows the GUIText only when Master.LiteVersion and Master.Ads are both true, checked each time
 * the component is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class LockedControl : MonoBehaviour
{
    private void OnEnable()
    {
        if (Master.LiteVersion && Master.Ads)
        {
            GetComponent<GUIText>().enabled = true;
        }
        else
        {
            GetComponent<GUIText>().enabled = false;
        }
    }
}
