using System;
using System.Runtime.CompilerServices;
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

	private float gpwsPause = 5f;

	public float GpwsPause => this.gpwsPause;

	private void Start()
	{
		// Destroy takes effect at frame end, so the setup below still runs.
		if (!BackgroundMusicManager.AudioRadioEnabled)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		this.audioSource = base.GetComponent<AudioSource>();
		GPWSLanding[] array = this.landingsAlert;
		foreach (GPWSLanding gPWSLanding in array)
		{
			gPWSLanding.notified = false;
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
			// Any state other than in flight resets the pause, keeping callouts silent for 5
			// seconds after becoming airborne.
			this.gpwsPause = 5f;
			return;
		}
		// Altitude is converted from metres to feet (0.3048 m per foot), so targets and the 20
		// threshold are in feet.
		float num = StateManager.ActiveStateManager.Altitude / 0.3048f;
		float num2 = num - this.lastAltitude;
		if (this.gpwsPause == 0f && num2 < 0f && activeAircraft.LandingGearState == eGearState.DOWN)
		{
			if (num < 20f && InputManager.ActiveInputManager.Potenza > 0f)
			{
				if (!this.audioSource.isPlaying)
				{
					this.audioSource.PlayOneShot(this.RetardClip);
				}
			}
			else
			{
				GPWSLanding gPWSLanding = null;
				GPWSLanding[] array = this.landingsAlert;
				foreach (GPWSLanding gPWSLanding2 in array)
				{
					// Picks a target crossed between last frame and this one; if several match,
					// the last one in array order wins.
					if (!gPWSLanding2.notified && gPWSLanding2.target >= num && gPWSLanding2.target <= this.lastAltitude)
					{
						gPWSLanding = gPWSLanding2;
					}
				}
				if (gPWSLanding != null)
				{
					// The callout is marked notified even when skipped because audio is busy, so
					// it is never queued.
					if (!this.audioSource.isPlaying)
					{
						this.audioSource.PlayOneShot(gPWSLanding.clip);
					}
					gPWSLanding.notified = true;
					// Re-arming every other callout lets each height fire again on a later
					// approach, while the one just played stays silenced.
					GPWSLanding[] array2 = this.landingsAlert;
					foreach (GPWSLanding gPWSLanding3 in array2)
					{
						if (gPWSLanding3 != gPWSLanding)
						{
							gPWSLanding3.notified = false;
						}
					}
				}
			}
		}
		this.lastAltitude = num;
		// Counts down by the update interval and never drops below zero, so zero means the pause
		// has expired.
		this.gpwsPause = Mathf.Clamp(this.gpwsPause - base.updateEvery, 0f, 20f);
	}
}
