/*
 * On click, applies LanguageTarget as the current language and refreshes dependent views.
 */
using UnityEngine;

public class Setting_SelectLanguage : MonoBehaviour {
    public MenuViewSettings manager;
    public string LanguageTarget;
    void OnClick()
    {
        // Chained assignment keeps Master and Localization languages identical.
        Master.CurrentLanguage = Localization.language = LanguageTarget;
        manager.updateLanguage();
        ControlRemapping.instance.OnLocalize();
    }
}
