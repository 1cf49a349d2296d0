/*
 * Plays altitude callouts on landing approach while the active aircraft is in flight, checking
 * once per update interval. Each update converts altitude to feet. When the pause has run out, the
 * aircraft is descending and the gear is down, it plays the clip of a threshold crossed since the
 * previous update, or RetardClip below 20 ft with throttle above zero. Notified flags stop a
 * threshold from repeating until another one fires.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class GPWS : UpdateEveryBase
{
	[Serializable]
	public class GPWSLanding
	{
		public float target;

		public AudioClip clip;

		public bool notified;
	}

	public AudioClip RetardClip;

	public GPWSLanding[] landingsAlert = { new GPWSLanding { target = 1000f }, new GPWSLanding { target = 500f }, new GPWSLanding { target = 100f }, new GPWSLanding { target = 50f } };

	private float lastAltitude;

	private AudioSource audioSource;

	/// <summary>
	/// Reset to 5 whenever the aircraft is not in flight, then counted down by updateEvery, so
	/// callouts wait after becoming airborne.
	/// </summary>
	private float gpwsPause = 5f;

	public float GpwsPause => this.gpwsPause;

	private void Start()
	{
		if (!BackgroundMusicManager.AudioRadioEnabled)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		this.audioSource = GetComponent<AudioSource>();
		foreach (GPWSLanding landing in this.landingsAlert)
		{
			landing.notified = false;
		}
	}

	protected override void UpdateEvery()
	{
		if (Master.Paused)
		{
			return;
		}
		Aircraft activeAircraft = Level.ActiveLevel.ActiveAircraft;
		if (activeAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
		{
			return;
		}
		if (activeAircraft.Stato != eAereoState.INVOLO)
		{
			this.gpwsPause = 5f;
			return;
		}
		// Dividing by 0.3048 turns metres into feet, so 100 m gives about 328 ft.
		float altitudeFeet = StateManager.ActiveStateManager.Altitude / 0.3048f;
		float altitudeChange = altitudeFeet - this.lastAltitude;
		if (this.gpwsPause == 0f && altitudeChange < 0f && activeAircraft.LandingGearState == eGearState.DOWN)
		{
			if (altitudeFeet < 20f && InputManager.ActiveInputManager.Potenza > 0f)
			{
				if (!this.audioSource.isPlaying)
				{
					this.audioSource.PlayOneShot(this.RetardClip);
				}
			}
			else
			{
				GPWSLanding crossed = null;
				foreach (GPWSLanding landing in this.landingsAlert)
				{
					// A later match overrides an earlier one. For example, falling from 520 ft to
					// 480 ft crosses only the 500 target.
					if (!landing.notified && landing.target >= altitudeFeet && landing.target <= this.lastAltitude)
					{
						crossed = landing;
					}
				}
				if (crossed != null)
				{
					if (!this.audioSource.isPlaying)
					{
						this.audioSource.PlayOneShot(crossed.clip);
					}
					crossed.notified = true;
					// Re-arming the other thresholds lets them sound again on a later descent.
					foreach (GPWSLanding other in this.landingsAlert)
					{
						if (other != crossed)
						{
							other.notified = false;
						}
					}
				}
			}
		}
		this.lastAltitude = altitudeFeet;
		this.gpwsPause = Mathf.Clamp(this.gpwsPause - updateEvery, 0f, 20f);
	}
}
