/*
 * Fills the attached label with the native and regular build codes at start, separated by a space.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class DynamicBuildCodeNGUILabel : MonoBehaviour {

    private void Start()
    {
        GetComponent<UILabel>().text = DynamicBuildCode.NativeBuildCode + " " + DynamicBuildCode.BuildCode;
    }

}
