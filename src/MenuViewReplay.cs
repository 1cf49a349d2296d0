using UnityEngine;

/// <summary>
/// The replay of the flight (from the End view): the level plays its recorded frames back while
/// the replay cameras take turns, each showing its name in CameraTitle; Zoom changes the field of
/// view of the camera shown. Back returns to the End view with the replay paused.
/// </summary>
public class MenuViewReplay : MenuView
{
	public UILabel CameraTitle;
	public UISlider Zoom;

	/// <summary>
	/// Seconds a replay camera is shown before the next one takes its turn.
	/// </summary>
	public float cameraTime = 6f;

	private ReplayCamera[] cameras;
	private int currentCamera = -1;
	private float nextCameraTime;

	public override void InitView()
	{
		base.InitView();

		Level_Replay level = (Level_Replay)Level.ActiveLevel;
		if (cameras == null)
		{
			cameras = CreateCameras(level);
			Zoom.value = 0.5f;
			Zoom.onChange.Add(new EventDelegate(delegate {
				cameras[currentCamera].SetZoom(getZoom());
			}));
		}

		// The replay is seen through the main camera, which the replay cameras carry.
		level.SetView(0);
		level.MainCamera.GetComponent<AircraftCamera>().enabled = false;

		level.InitReplay();
		if (level.ReplayPaused)
		{
			Pause();
		}
		NextCamera();
	}

	/// <summary>
	/// The replay cameras of the level: the chase camera rolling with the aircraft, the dynamic
	/// camera circling ahead of it (or its wreck) and the camera watching it from the runway.
	/// </summary>
	private ReplayCamera[] CreateCameras(Level level)
	{
		GameObject roll = new GameObject("ReplayCameraRoll");
		roll.SetActive(false);
		roll.transform.position = level.chaseCameraPosition;
		roll.AddComponent<AircraftCameraRoll>();
		ReplayCamera chase = roll.AddComponent<ReplayCamera>();
		chase.ReplayCameraName = "Chase";

		GameObject orbit = new GameObject("ReplayCameraDynamic");
		orbit.SetActive(false);
		orbit.transform.SetParent(level.ActiveAircraft.transform, false);
		ReplayCameraDynamic dynamic = orbit.AddComponent<ReplayCameraDynamic>();
		dynamic.ReplayCameraName = "Flyby";

		GameObject tower = new GameObject("ReplayCameraLookAt");
		tower.SetActive(false);
		Transform runway = RW_NavigationManager.instance.ils;
		tower.transform.position = runway.position + runway.right * 150f + Vector3.up * 20f;
		ReplayCameraLookAt lookAt = tower.AddComponent<ReplayCameraLookAt>();
		lookAt.ReplayCameraName = "Tower";

		return new ReplayCamera[] { chase, dynamic, lookAt };
	}

	/// <summary>
	/// The slider's middle is no zoom; its ends are -1 and 1.
	/// </summary>
	private float getZoom()
	{
		return Zoom.value * 2f - 1f;
	}

	/// <summary>
	/// The next replay camera takes its turn.
	/// </summary>
	public void NextCamera()
	{
		ReplayCamera last = currentCamera >= 0 ? cameras[currentCamera] : null;
		currentCamera = (currentCamera + 1) % cameras.Length;
		cameras[currentCamera].gameObject.SetActive(true);
		if (last != null)
		{
			last.gameObject.SetActive(false);
		}
		cameras[currentCamera].SetZoom(getZoom());
		nextCameraTime = Time.time + cameraTime;
	}

	public void Pause()
	{
		Level_Replay level = (Level_Replay)Level.ActiveLevel;
		level.ReplayPaused = !level.ReplayPaused;
		level.ActiveAircraft.ReplayPauseChanged(level.ReplayPaused);
	}

	public void Back()
	{
		if (!((Level_Replay)Level.ActiveLevel).ReplayPaused)
		{
			Pause();
		}
		MenuMaster.instance.LoadView("End");
	}

	private void Update()
	{
		if (Time.time >= nextCameraTime)
		{
			NextCamera();
		}
		cameras[currentCamera].AnimationStep();
	}
}
