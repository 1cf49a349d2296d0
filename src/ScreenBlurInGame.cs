/*
 * Chooses the blur's source camera from the active level's camera view. View 0, or any view above
 * 2, uses the main camera, and the detail camera supplies the flares when Master.MultiCamera is
 * set. Every other view uses the cockpit camera. InitCamera turns that flare layer off and sets
 * the near clip plane to 1. UnsetCamera restores both, so it relies on InitCamera having run
 * first.
 */
using UnityEngine;

public class ScreenBlurInGame : ScreenBlurBase
{
	
	protected override void InitCamera()
	{
		if (Level.ActiveLevel.CameraView == 0 || Level.ActiveLevel.CameraView > 2)
		{
			this.flareCamera = (this.sourceCamera = Level.ActiveLevel.MainCameraComponent);
			if (Master.MultiCamera)
			{
				this.flareCamera = Level.ActiveLevel.MainDetailCamera.GetComponent<Camera>();
			}
			Behaviour flareLayer = this.flareCamera.GetComponent("FlareLayer") as Behaviour;
			if (flareLayer != null)
			{
				flareLayer.enabled = false;
			}
		}
		else
		{
			this.flareCamera = (this.sourceCamera = Level.ActiveLevel.CockpitCameraComponent);
			Behaviour flareLayer = this.flareCamera.GetComponent("FlareLayer") as Behaviour;
			if (flareLayer != null)
			{
				flareLayer.enabled = false;
			}
		}
		// Saved here so UnsetCamera can put it back.
		this.originalNearClipPlane = this.sourceCamera.nearClipPlane;
		this.sourceCamera.nearClipPlane = 1f;
	}

	
	protected override void UnsetCamera()
	{
		// Re-enables the flares of whichever camera InitCamera turned off.
		Behaviour flareLayer = this.flareCamera.GetComponent("FlareLayer") as Behaviour;
		if (flareLayer != null)
		{
			flareLayer.enabled = true;
		}
		this.sourceCamera.nearClipPlane = this.originalNearClipPlane;
	}

	private Camera flareCamera;

	private float originalNearClipPlane = 1f;
}
