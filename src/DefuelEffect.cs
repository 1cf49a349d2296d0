/*
 * Fades a trail and a sound in while defueling is requested and out once it stops. Callers must
 * call Defuel repeatedly: each call enables the component and pushes the request's expiry 0.25
 * seconds ahead. LateUpdate moves currentPos toward 1 or 0 at 0.5 per second and drives volume and
 * trail width from it. At 0 it stops the sound and disables itself. In replay, DefuelReplay drives
 * the same values at 1 per second.
 */
using UnityEngine;

public class DefuelEffect : MonoBehaviour
{
	public DefuelEffect.DefuelEffectState state;

	private float currentPos;

	public bool defuel;

	private TrailRenderer trail;

	public float TrailMaxSize = 7f;

	private float ExipiryDefuelNotification = -99f;

	private void Awake()
	{
		this.trail = GetComponent<TrailRenderer>();
		this.trail.endWidth = this.currentPos * this.TrailMaxSize;
		this.trail.enabled = false;
		this.state = DefuelEffect.DefuelEffectState.Off;
		this.currentPos = 0f;
		GetComponent<AudioSource>().volume = 0f;
		this.defuel = false;
		// The component stays off until Defuel enables it, so LateUpdate runs only while fading or
		// requested.
		enabled = false;
	}

	private void LateUpdate()
	{
		// During replay DefuelReplay drives the effect instead.
		if (Master.Replay)
		{
			return;
		}
		if (this.defuel)
		{
			if (this.state == DefuelEffect.DefuelEffectState.Off)
			{
				this.trail.enabled = true;
				this.currentPos = 0f;
				GetComponent<AudioSource>().volume = 0f;
				GetComponent<AudioSource>().Play();
				this.state = DefuelEffect.DefuelEffectState.Moving;
			}
			// From 0 it takes 2 seconds to reach full; for example, a 0.02 second frame adds 0.01.
			this.currentPos = Mathf.Clamp01(this.currentPos + Time.deltaTime * 0.5f);
			GetComponent<AudioSource>().volume = this.currentPos;
			this.trail.endWidth = this.currentPos * this.TrailMaxSize;
			// Clamp01 returns exactly 1 at the limit, so this equality test works.
			if (this.currentPos == 1f)
			{
				this.state = DefuelEffect.DefuelEffectState.On;
			}
		}
		else
		{
			this.currentPos = Mathf.Clamp01(this.currentPos - Time.deltaTime * 0.5f);
			GetComponent<AudioSource>().volume = this.currentPos;
			this.trail.endWidth = this.currentPos * this.TrailMaxSize;
			if (this.currentPos == 0f)
			{
				this.state = DefuelEffect.DefuelEffectState.Off;
				GetComponent<AudioSource>().volume = 0f;
				this.trail.endWidth = 0f;
				GetComponent<AudioSource>().Stop();
				enabled = false;
			}
		}
		// The request lapses unless Defuel is called again within 0.25 seconds, which starts the
		// fade-out.
		if (Time.time > this.ExipiryDefuelNotification)
		{
			this.defuel = false;
		}
	}

	public float Defuel()
	{
		this.defuel = true;
		enabled = true;
		this.ExipiryDefuelNotification = Time.time + 0.25f;
		// Returns the 0..1 fade level as of the last LateUpdate.
		return this.currentPos;
	}

	public void DefuelReplay(bool defuel)
	{
		if (defuel && !GetComponent<AudioSource>().isPlaying)
		{
			this.trail.enabled = true;
			GetComponent<AudioSource>().Play();
		}
		if (!defuel && GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Stop();
		}
		// The replay ramp runs at 1 per second and never touches state or enabled.
		if (defuel && this.currentPos < 1f)
		{
			this.currentPos = Mathf.Clamp01(this.currentPos + Time.deltaTime);
			GetComponent<AudioSource>().volume = this.currentPos;
			this.trail.endWidth = this.currentPos * this.TrailMaxSize;
		}
		if (!defuel && this.currentPos > 0f)
		{
			this.currentPos = Mathf.Clamp01(this.currentPos - Time.deltaTime);
			GetComponent<AudioSource>().volume = this.currentPos;
			this.trail.endWidth = this.currentPos * this.TrailMaxSize;
		}
	}

	public enum DefuelEffectState
	{
		Off,
		Moving,
		On
	}
}
