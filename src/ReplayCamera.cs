/*
 * Base replay camera. When enabled, it takes over the level's main camera by parenting it here at
 * zero local offset and rotation, hides the detail camera, and shows this camera's name in upper
 * case as the replay menu title. Subclasses override AnimationStep and SetZoom.
 */
using UnityEngine;

public class ReplayCamera : MonoBehaviour {

	public bool AlwaysInclude = false;
	public bool Important = false;
	public float InitialNearClipPlane = 1f;
	public float InitialFieldOfView = 60.0f;
	public string ReplayCameraName = string.Empty;
	public bool UseLowShadows = true;
	
	protected virtual void OnEnable() {
		Level.ActiveLevel.MainCameraComponent.fieldOfView = InitialFieldOfView;
		Level.ActiveLevel.MainCameraComponent.nearClipPlane = 0.7f;
		Level.ActiveLevel.MainDetailCamera.SetActive(false);
		Level.ActiveLevel.MainCamera.transform.parent = this.transform;
		Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
		Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;		
		MenuViewReplay mvr = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
		if (mvr != null) {
			mvr.CameraTitle.text = ReplayCameraName.ToUpper();
		}
	}
	
	public virtual void AnimationStep() {

	}

    public virtual void SetZoom(float Zoom) {
		if (Level.ActiveLevel.MainCamera.activeSelf) {
			// Mathf.Min keeps the added term at or below zero, so only negative zoom narrows the
			// view. With 60 and zoom -1 the result is 60 - 20 = 40, while any positive zoom leaves
			// 60.
			Level.ActiveLevel.MainCameraComponent.fieldOfView = InitialFieldOfView + Mathf.Min(0f, Zoom * InitialFieldOfView / 3f);
		}
	}

}
