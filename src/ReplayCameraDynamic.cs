/*
 * Orbits the replay camera holder around a random anchor ahead of the active aircraft's replay
 * target and keeps it looking at that target. Reset picks the anchor, orbit speed, direction,
 * radius and field of view, then schedules itself again after the same random span. AnimationStep
 * advances the orbit angle and stores the holder position. FixedUpdate applies that position, aims
 * at the target, adjusts field of view and near clip by distance, and resets when the target
 * changes. Anchor and orbit points are kept at least 100 above ground found by a downward ray, and
 * at least 50 in absolute height.
 */
using UnityEngine;

public class ReplayCameraDynamic : ReplayCamera {

	public Transform CameraHolder;
	public float currentFieldOfView;
	public bool Zoom = true;
	
	/// <summary>
	/// Centre of the current orbit, chosen by Reset.
	/// </summary>
	Vector3 initialPosition;
	float speed = 10;
	float direction = 1;
	float distance = 250;
	float lastUpdateTime;
	float angle;
	float angleStart;
	float view = 15;
    public Transform effectiveTarget;
	/// <summary>
	/// Bits for layers 13 and 15; only those layers count as ground for the height rays.
	/// </summary>
	int layermask = 8192 | 32768;


	protected override void OnEnable() {		
		Level.ActiveLevel.MainCameraComponent.fieldOfView = InitialFieldOfView;
		// Unlike the base class, this parents the camera to CameraHolder and leaves the detail
		// camera and near clip untouched here.
		Level.ActiveLevel.MainCamera.transform.parent = CameraHolder;		
		Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
		Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;
		currentFieldOfView = InitialFieldOfView;
		MenuViewReplay mvr = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
		if (mvr != null) {
			mvr.CameraTitle.text = ReplayCameraName.ToUpper();
		}
		// Starting the clock at enable time keeps the time spent disabled out of the first
		// AnimationStep.
		lastUpdateTime = Time.timeSinceLevelLoad;
		// Drops any Reset still pending from an earlier activation.
		CancelInvoke();
		Reset();
	}
	
	public void Reset() {
		// When any reference is missing or the component is disabled, nothing changes and no new
		// Reset is scheduled, so the cycle stops.
		if (enabled && Level.ActiveLevel!=null && Level.ActiveLevel.ActiveAircraft!=null && Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget!=null && Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target!=null) {
			// The int overload excludes the maximum, so this gives 5 to 14 seconds.
			float randomTime = UnityEngine.Random.Range(5, 15);
			// With randomTime 10, factor 0.85 and speed 120, the anchor lands 1020 ahead along the
			// target's forward axis. Speed is capped at 200.
			initialPosition = transform.position + Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target.forward * randomTime * UnityEngine.Random.Range(0.7f, 1) * Mathf.Clamp(Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.velocity.magnitude,0,200);

			Ray r = new Ray(new Vector3(initialPosition.x, 10000, initialPosition.z), Vector3.down);
			RaycastHit hit;
			if (Physics.Raycast(r, out hit, 15000, layermask)) {
				// With ground at 300 and the anchor at 350, the anchor is lifted to 400.
				if (hit.point.y+100 > initialPosition.y) {				
					initialPosition= new Vector3(initialPosition.x, Mathf.Max(50f,hit.point.y+100), initialPosition.z);
				} else {
					initialPosition= new Vector3(initialPosition.x, Mathf.Max(50f,initialPosition.y), initialPosition.z);
				}
			} else
            {
                initialPosition = new Vector3(initialPosition.x, Mathf.Max(50f, initialPosition.y), initialPosition.z);
            }

            currentFieldOfView = UnityEngine.Random.Range(30, 60);
			angleStart = Mathf.Deg2Rad * UnityEngine.Random.Range(0, 360);
			angle = 0;
			CancelInvoke();
			// Invoked by name, so renaming Reset breaks the repeat.
			Invoke("Reset", randomTime);
			speed = UnityEngine.Random.Range(5,20);
			if (UnityEngine.Random.value > 0.5f) {
				// Direction carries over between resets and flips with even odds.
				direction *= -1f;
			}
			distance = UnityEngine.Random.Range(200, 400);
			view = UnityEngine.Random.Range(2, 12);			
			lastTarget = Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target;
        }
	}

    Transform lastTarget;

	private void FixedUpdate() {
		
		if (Level.ActiveLevel!=null && Level.ActiveLevel.ActiveAircraft!=null && Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget!=null && Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target!=null) {
			Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
			Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;

            // Applies the position from the last AnimationStep, which is the origin before the
            // first call.
            CameraHolder.position = position;
	        CameraHolder.LookAt(Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target);
            effectiveTarget = Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target;

			if (Zoom) {
				// Distance is capped at 1000 and scaled to 0–1 before easing. The eased value sets
				// how much of currentFieldOfView is taken from view + currentFieldOfView, and the
				// result is clamped to 20–60.
				Level.ActiveLevel.MainCameraComponent.fieldOfView = Mathf.Clamp(view + currentFieldOfView - currentFieldOfView * Easing.EaseOut(Mathf.Min(Vector3.Distance(CameraHolder.position, Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target.position),1000)/1000, EasingType.Cubic),20f, 60f);

                // At distance 800 the near plane is 200, at 500 it is 2, and beyond 1000 it is
                // 400.
                Level.ActiveLevel.MainCameraComponent.nearClipPlane = Mathf.Max(2f, -600f + Mathf.Min(Vector3.Distance(CameraHolder.position, Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target.position), 1000));
			} 
            if (lastTarget != null && lastTarget!=Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target)
            {
                Reset();
            }
        }
	}

	Vector3 position = Vector3.zero;

	public override void AnimationStep() {
		float elapsed = Time.timeSinceLevelLoad - lastUpdateTime;
		lastUpdateTime = Time.timeSinceLevelLoad;
		// Speed is in degrees per second, so speed 10 over 0.5 s adds 5 degrees.
		angle += Mathf.Deg2Rad * elapsed * speed * direction;

		// Circles in the horizontal plane. A total angle of zero puts the holder distance units
		// along +Z from the anchor.
		position = initialPosition + new Vector3(distance * Mathf.Sin(angleStart + angle), 0, distance * Mathf.Cos(angleStart + angle));

		Ray r = new Ray(new Vector3(position.x, 10000, position.z), Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast(r, out hit, 15000, layermask)) {
			if (hit.point.y+100 > position.y) {				
				position = new Vector3(position.x, Mathf.Max(50f,hit.point.y+100), position.z);
			} else {
				position = new Vector3(position.x, Mathf.Max(50f,position.y), position.z);
			}
		} else
        {
            position = new Vector3(position.x, Mathf.Max(50f, position.y), position.z);
        }

        CameraHolder.position = position;
	}

	public override void SetZoom(float Zoom) {
		if (Level.ActiveLevel.MainCamera.activeSelf) {
			// Unlike the base class, positive zoom widens the view here: 60 with zoom 0.5 gives 90
			// before FixedUpdate's clamp. The next Reset overwrites it.
			currentFieldOfView = InitialFieldOfView + Zoom * InitialFieldOfView;
		}
	}
}
