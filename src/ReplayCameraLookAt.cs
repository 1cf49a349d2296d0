/*
 * Replay camera that holds the main camera at its own position and turns it to face the active
 * aircraft every frame. When Zoom is on, it also sets the field of view and near clip plane from
 * the distance to the aircraft.
 */
using UnityEngine;

public class ReplayCameraLookAt : ReplayCamera
{
	public float currentFieldOfView;
	public bool Zoom = true;

	protected override void OnEnable()
	{
		// The main camera becomes a child at zero local position and rotation, so it moves and
		// turns with this object.
		Level.ActiveLevel.MainCameraComponent.fieldOfView = InitialFieldOfView;
		Level.ActiveLevel.MainCamera.transform.parent = transform;
		Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
		Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;

		currentFieldOfView = InitialFieldOfView;
		MenuViewReplay Replay = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
		if (Replay != null)
			Replay.CameraTitle.text = ReplayCameraName.ToUpper();
	}

	// Update is called once per frame
	private void Update ()
	{
        if (Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft != null)
        {
            transform.LookAt(Level.ActiveLevel.ActiveAircraft.transform);
            if(Zoom)
            {
                // The distance is capped at 1000 and divided by 1000 to give 0..1 for the easing.
                // The eased value times currentFieldOfView is then subtracted from 1 +
                // currentFieldOfView.
                Level.ActiveLevel.MainCameraComponent.fieldOfView =
                    1 + currentFieldOfView - currentFieldOfView * Easing.EaseOut(Mathf.Min(Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position), 1000) / 1000, EasingType.Quartic);
                // Near clip is min(distance, 1000) - 600, with a floor of 2: 500 gives 2, 800
                // gives 200, and 1000 or more gives 400.
                Level.ActiveLevel.MainCameraComponent.nearClipPlane = Mathf.Max(2,
                    -600 +
                    Mathf.Min(Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position),
                        1000));
            }

        }
    }

    public override void SetZoom(float Zoom)
    {
        if (Level.ActiveLevel.MainCamera.activeSelf)
        {
            // Zoom is a fraction of the initial view: 60 with Zoom 0.5 gives 90. The call does
            // nothing while the main camera is inactive.
            currentFieldOfView = InitialFieldOfView + Zoom * InitialFieldOfView;
        }
    }
}
