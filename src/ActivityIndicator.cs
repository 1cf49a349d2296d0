/*
 * Shows and hides a loading panel through one static Instance. While shown, the component stays
 * enabled so Update spins the loading graphic, and Hide disables it again so Update stops.
 */
using UnityEngine;

public class ActivityIndicator : MonoBehaviour
{
    public static ActivityIndicator Instance { get; private set; }

    [SerializeField] private GameObject m_panel;
    [SerializeField] private GameObject m_background;
    [SerializeField] private GameObject m_loading;
    [SerializeField] private float m_speed;

    private void Awake()
    {
        // Set when the live object wakes, so a copy made for loading or serialisation never takes it.
        Instance = this;
        m_panel.SetActive(false);
        enabled = false;
    }

    public void Show(bool blockInteraction = false)
    {
        m_panel.SetActive(true);
        // The background object turns on only when blockInteraction is true; otherwise only the
        // spinner panel is visible.
        m_background.SetActive(blockInteraction);
        enabled = true;
    }

    public void Hide()
    {
        m_panel.SetActive(false);
        enabled = false;
    }

    private void Update()
    {
        // Unscaled time keeps the spinner turning even when Time.timeScale is zero.
        m_loading.transform.Rotate(Vector3.back, Time.unscaledDeltaTime * m_speed);
    }
}
