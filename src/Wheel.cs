using UnityEngine;

/// <summary>
/// One leg of the landing gear, on its WheelCollider. Every physics step it touches the ground it
/// reports the contact to the aircraft (Aircraft.Atterraggio), which judges the landing, brakes it
/// by the terrain and wears it down; a wheel out of health breaks and carries no more. It smokes
/// when it skids and throws dust off the asphalt.
/// </summary>
[RequireComponent(typeof(WheelCollider))]
public class Wheel : MonoBehaviour
{
	/// <summary>
	/// Brake of the terrain under the wheel, set at each contact.
	/// </summary>
	public float terrianBrake = 0f;

	/// <summary>
	/// Contacts since the wheel last touched down; 0 at the touchdown.
	/// </summary>
	public int touchCount = 0;

	public float healt = 10000f;

	/// <summary>
	/// A skid (a leg that is not a wheel): rough friction and no run off the asphalt.
	/// </summary>
	public bool simulateFuseSkid = false;

	public ParticleSystem skidSmoke;
	public ParticleSystem terrainDust;
	public AudioSource skidAudio;

	private WheelCollider wheelCollider;
	private Aircraft aircraft;
	private bool broken = false;

	public float steerAngle
	{
		get { return wheelCollider.steerAngle; }
		set { wheelCollider.steerAngle = value; }
	}

	private void Awake()
	{
		wheelCollider = GetComponent<WheelCollider>();
		aircraft = GetComponentInParent<Aircraft>();
	}

	private void FixedUpdate()
	{
		if (Master.Replay || broken)
			return;

		WheelHit hit;

		if (wheelCollider.enabled && wheelCollider.GetGroundHit(out hit))
		{
			terrianBrake = 0f;
			aircraft.Atterraggio(hit.collider, this, hit);
		}
		else
		{
			terrianBrake = 0f;
			touchCount = 0;
		}
	}

	public void addBrokenFactor(float brokenFactor)
	{
		healt -= brokenFactor;
	}

	/// <summary>
	/// The leg gives way: the wheel no longer holds the aircraft.
	/// </summary>
	public void Broke()
	{
		if (broken)
			return;

		broken = true;
		wheelCollider.enabled = false;
		Skid(5f);
	}

	/// <summary>
	/// Rolling off the asphalt throws dust in proportion to the speed.
	/// </summary>
	public void OnTerrain(float intensity)
	{
		terrainDust.Emit(Mathf.CeilToInt(Mathf.Clamp(intensity * 0.05f, 0f, 10f)));
	}

	/// <summary>
	/// The tyre screeches and smokes (a touchdown, a hard turn).
	/// </summary>
	public void Skid(float intensity)
	{
		skidSmoke.Emit(Mathf.CeilToInt(Mathf.Clamp(intensity * 5f, 1f, 50f)));
		skidAudio.volume = Mathf.Clamp01(intensity);
		skidAudio.Play();
	}

	/// <summary>
	/// A puff of smoke without the sound.
	/// </summary>
	public void SkidParticle(float intensity)
	{
		skidSmoke.Emit(Mathf.CeilToInt(Mathf.Clamp(intensity * 5f, 1f, 50f)));
	}

	/// <summary>
	/// A flat tyre bumps the aircraft up and down at this wheel.
	/// </summary>
	public void Deflate(float force)
	{
		Rigidbody body = wheelCollider.attachedRigidbody;

		if (body != null)
			body.AddForceAtPosition(Vector3.up * Random.Range(-1f, 1f) * force, transform.position, ForceMode.Acceleration);
	}

	/// <summary>
	/// Out (gear down) or stowed.
	/// </summary>
	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}
}
