/*
 * Compares a remotely set required version with the running build. If the build is older, it
 * switches to the "black" scene and shows an update popup. Start subscribes HandleRemoteUpdate to
 * RemoteSettings.Updated and forces a fetch, and OnDestroy unsubscribes it. The popup's buttons
 * call UpdateNow to open the store page or Close to go back to the menu. The later button is
 * hidden when the update is marked mandatory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RemoteSettingsHandler : MonoBehaviour
{
    [SerializeField]
    GameObject m_updatePopup;

    [SerializeField]
    GameObject m_updateLaterButton;

    RemoteSettings.UpdatedEventHandler m_handler;

    void Start()
    {

        Debug.Log("START REMOTE SCRIPT");
        // The RemoteSettings.Updated event is triggered whenever settings
        // have been fetched from the game server.  You should only check
        // for your custom remote setting values here instead of in your
        // Start() or Awake() method.
        m_handler = new RemoteSettings.UpdatedEventHandler(HandleRemoteUpdate);
        RemoteSettings.Updated += m_handler;
        RemoteSettings.ForceUpdate();
    }

    void OnDestroy()
    {
        Debug.Log("DESTORY REMOTE SCRIPT");
        // Unsubscribing keeps the static event from calling into this component after it is
        // destroyed.
        RemoteSettings.Updated -= m_handler;
    }

    void HandleRemoteUpdate()
    {
        Debug.Log("HANDLE REMOTE SCRIPT");

        // Defaulting to the current version makes a missing key compare equal, so no popup
        // appears.
        string required_ver = RemoteSettings.GetString("REQUIRED_VERSION", DynamicBuildCode.VersionCode);
        string mandatory_ver = RemoteSettings.GetString("REQUIRED_VERSION_MANDATORY", "NO");

        // Only the exact string "YES" makes the update mandatory; any other value, or a missing
        // key, lets the player postpone.
        var mandatory = mandatory_ver.Equals("YES");

        int requiredver = DynamicBuildCode.VersionToNumber(required_ver);
        int currver = DynamicBuildCode.VersionToNumber(DynamicBuildCode.VersionCode);

        Debug.LogFormat("VERSION STATE, Current={0}({1}) Required={2}({3}) Mandatory={4}", DynamicBuildCode.VersionCode, currver, required_ver, requiredver, mandatory_ver);
        if (requiredver > currver)
        {
          ShowPopup(!mandatory);
        }
    }

    void ShowPopup(bool updateLaterButtonActive)
    {
        // Loads "black" only when it is not already the active scene, so repeated update events
        // don't reload it.
        if(SceneManager.GetActiveScene().name.Equals("black") == false)
        {
            SceneManager.LoadScene("black");
        }
        RAnalytics.DesignEvents("POPUPUPDATE", "View", null, null, null);

        m_updatePopup.SetActive(true);
        m_updateLaterButton.SetActive(updateLaterButtonActive);
    }

    public void UpdateNow()
    {
        RAnalytics.DesignEvents("POPUPUPDATE", "Ok", null, null, null);
        // The popup stays open after the store page is opened.
        Application.OpenURL(Master.MarketUrl);
    }

    public void Close()
    {
        // The popup is destroyed rather than hidden once the menu load has been requested.
        SceneManager.LoadScene("menu");
        RAnalytics.DesignEvents("POPUPUPDATE", "Later", null, null, null);
        Destroy(m_updatePopup);
    }
}
