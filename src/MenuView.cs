/*
 * Shows and hides a menu panel with an optional Main child; when enabled with Master.InputKeyboard
 * set, it gives FirstControlFocus UI focus under the controller scheme.
 */
using UnityEngine;

public class MenuView : MonoBehaviour
{

    public GameObject Main;


    public virtual void InitView()
    {
        this.gameObject.SetActive(true);

        if (Main != null)
        {
            Main.SetActive(true);
        }
    }

    protected virtual void OnEnable()
    {
        // Runs when InitView activates this object, so focus resets on each opening.
        if (FirstControlFocus != null && Master.InputKeyboard)
        {
            UICamera.currentScheme = UICamera.ControlScheme.Controller;
            UICamera.selectedObject = FirstControlFocus;
        }
    }

    /// <summary>
    /// Hides only Main; the view object stays active until CloseView.
    /// </summary>
    public virtual void PreCloseView()
    {
        if (Main != null)
        {
            Main.SetActive(false);
        }
    }

    public virtual void CloseView()
    {
        if (Main != null)
        {
            Main.SetActive(false);
        }

        this.gameObject.SetActive(false);
    }

    public GameObject FirstControlFocus;
}
