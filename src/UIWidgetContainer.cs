using UnityEngine;

/// <summary>
/// Base class for all UI components that should be derived from UIWidgetContainer instead of MonoBehaviour.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Widget Container")]
public class UIWidgetContainer : MonoBehaviour
{
}
