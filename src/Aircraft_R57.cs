/*
 * Applies control values held by the Aircraft base class to this aircraft's model. SetFlaps sorts
 * a flap value into one of five positions and reads the drag coefficient for it from an array.
 * FixedUpdate then runs the flap clip for the move with start, loop and end sounds, starting a new
 * clip only after the last one stops. Spoilers and per-engine reversers ease toward targets a step
 * per call, the rudder and ailerons are set directly, and four AsseV surfaces are touched only
 * when AsseV changes.
 */
using UnityEngine;

public class Aircraft_R57 : Aircraft
{
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		// -1 marks flaps that were never placed. The clip for the target position alone, such as
		// flaps1, is played from its start at speed 3 to reach that pose without any flap sounds.
		if (this.currenFlapsPositionIndex == -1)
		{
			Debug.Log("Init Flaps to :" + this.targetFlapsPositionIndex);
			this.currenFlapsPositionIndex = this.targetFlapsPositionIndex;
			this.lastFlapsAnimationName = "flaps" + this.currenFlapsPositionIndex.ToString();
			this.goModel.GetComponent<Animation>()[this.lastFlapsAnimationName].normalizedTime = 0f;
			this.goModel.GetComponent<Animation>()[this.lastFlapsAnimationName].speed = 3f;
			this.goModel.GetComponent<Animation>().Blend(this.lastFlapsAnimationName, 1f, 0f);
		}
		// Requiring the previous clip to have stopped means a new target set during a move waits
		// until that move ends.
		if (this.targetFlapsPositionIndex != this.currenFlapsPositionIndex && (this.lastFlapsAnimationName == null || !this.goModel.GetComponent<Animation>().IsPlaying(this.lastFlapsAnimationName)))
		{
			this.goAudioFlap_Start.GetComponent<AudioSource>().Play();
			this.goAudioFlap_Loop.GetComponent<AudioSource>().Play();
			// Names put the lower index first. Moving from 2 to 4 plays flaps24 forward from
			// normalizedTime 0, while moving from 4 to 2 plays flaps24 backward from 1 at speed
			// -1.
			if (this.targetFlapsPositionIndex > this.currenFlapsPositionIndex)
			{
				this.lastFlapsAnimationName = "flaps" + this.currenFlapsPositionIndex.ToString() + this.targetFlapsPositionIndex.ToString();
				this.goModel.GetComponent<Animation>()[this.lastFlapsAnimationName].normalizedTime = 0f;
				this.goModel.GetComponent<Animation>()[this.lastFlapsAnimationName].speed = 1f;
				this.goModel.GetComponent<Animation>().Blend(this.lastFlapsAnimationName, 1f, 0f);
			}
			else if (this.targetFlapsPositionIndex < this.currenFlapsPositionIndex)
			{
				this.lastFlapsAnimationName = "flaps" + this.targetFlapsPositionIndex.ToString() + this.currenFlapsPositionIndex.ToString();
				this.goModel.GetComponent<Animation>()[this.lastFlapsAnimationName].normalizedTime = 1f;
				this.goModel.GetComponent<Animation>()[this.lastFlapsAnimationName].speed = -1f;
				this.goModel.GetComponent<Animation>().Blend(this.lastFlapsAnimationName, 1f, 0f);
			}
			// Recording the new index now stops this block from starting again on the next tick.
			this.currenFlapsPositionIndex = this.targetFlapsPositionIndex;
		}
		// On the first tick with the loop sound playing and no flap clip running, the loop stops
		// and the end sound plays.
		if (this.goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !this.goModel.GetComponent<Animation>().IsPlaying(this.lastFlapsAnimationName))
		{
			this.goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			this.goAudioFlap_End.GetComponent<AudioSource>().Play();
		}
	}

	protected override void SetAirbrake()
	{
		// An AirBrake of 0.5 gives -30 degrees. Each call moves Time.deltaTime*2 of the way, so
		// with deltaTime 0.02 a move from 0 toward -30 gives -1.2.
		float targetAngle = -this.AirBrake * 60f;
		if (targetAngle != this.lastAirBrakeAngle)
		{
			float angle = Mathf.LerpAngle(this.lastAirBrakeAngle, targetAngle, Time.deltaTime * 2f);
			// The 99999 sentinel means no angle was applied yet, so the eased value is discarded
			// and the target is used directly.
			if (this.lastAirBrakeAngle == 99999f)
			{
				angle = targetAngle;
			}
			// Snapping within 0.01 makes the stored angle equal the target, so the outer check
			// skips later writes.
			if (Mathf.Abs(angle - targetAngle) < 0.01f)
			{
				angle = targetAngle;
			}
			foreach (GameObject spoiler in this.goSpoilersx)
			{
				spoiler.transform.localEulerAngles = new Vector3(angle, spoiler.transform.localEulerAngles.y, spoiler.transform.localEulerAngles.z);
			}
			this.lastAirBrakeAngle = angle;
		}
	}

	protected override void SetTail()
	{
		// The signs are opposite and negated again when written, so AsseH 1 sets the left aileron
		// X to 30 and the right to -30.
		this.aileronLeftAngle = -this.AsseH * 30f;
		this.aileronRightAngle = this.AsseH * 30f;
		this.goAileronLeft.transform.localEulerAngles = new Vector3(-this.aileronLeftAngle, this.goAileronLeft.transform.localEulerAngles.y, this.goAileronLeft.transform.localEulerAngles.z);
		this.goAileronRight.transform.localEulerAngles = new Vector3(-this.aileronRightAngle, this.goAileronRight.transform.localEulerAngles.y, this.goAileronRight.transform.localEulerAngles.z);
		float y = -this.RudderValue * 15f;
		this.goRudder.transform.localEulerAngles = new Vector3(this.goRudder.transform.localEulerAngles.x, y, this.goRudder.transform.localEulerAngles.z);
		// An unchanged AsseV skips just the four surfaces below; the ailerons and rudder were
		// already set above.
		if (this.AsseV == this.lastAssetV)
		{
			return;
		}
		// Each of the four gets X = AsseV*20, for example -20 for AsseV -1.
		this.goRudderV.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderV.transform.localEulerAngles.y, this.goRudderV.transform.localEulerAngles.z);
		this.goRudderVb.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderVb.transform.localEulerAngles.y, this.goRudderVb.transform.localEulerAngles.z);
		this.goRudderV2.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderV2.transform.localEulerAngles.y, this.goRudderV2.transform.localEulerAngles.z);
		this.goRudderV2b.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderV2b.transform.localEulerAngles.y, this.goRudderV2b.transform.localEulerAngles.z);
		this.lastAssetV = this.AsseV;
	}

	public override void HideLandingGears()
	{
		this.LandingGearVisible = false;
		this.wheelFrontScript.SetActive(false);
		this.wheelLeftScript.SetActive(false);
		this.wheelRightScript.SetActive(false);
		this.wheelBackScript.SetActive(false);
		foreach (GameObject landingMesh in this.goLandingMeshesOn)
		{
			landingMesh.SetActive(false);
		}
	}

	public override void ShowLandingGears()
	{
		this.LandingGearVisible = true;
		// The front, left and right wheel objects are hidden only for the wheel that current gear
		// damage involves.
		this.wheelFrontScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
		this.wheelLeftScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
		this.wheelRightScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
		this.wheelBackScript.SetActive(true);
		// With Right or Left damage the back wheel moves 0.245 toward that side, and with Front
		// damage the front wheel rises 1.245 and moves 1.145 forward. Under damage, a wheel not
		// involved keeps whatever position it had.
		if (this.damageManager.gear.isCurrentyDamaged)
		{
			if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
			{
				this.wheelBack.transform.localPosition = this.wheelBackPosition + Vector3.right * 0.245f;
			}
			else if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
			{
				this.wheelBack.transform.localPosition = this.wheelBackPosition - Vector3.right * 0.245f;
			}
			if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
			{
				this.wheelFront.transform.localPosition = this.wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward * 1.145f;
			}
		}
		else
		{
			this.wheelBack.transform.localPosition = this.wheelBackPosition;
			this.wheelFront.transform.localPosition = this.wheelFrontPosition;
		}
		foreach (GameObject landingMesh in this.goLandingMeshesOn)
		{
			landingMesh.SetActive(true);
		}
	}

	protected override void RenderInversor()
	{
		// The bound is the engine count of the level's active aircraft, so both per-engine arrays
		// need at least that many entries.
		for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
		{
			float targetInversor = this.inversori;
			if (this.goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
			{
				targetInversor = 0f;
			}
			if (targetInversor != this.inversorLerpingState[i])
			{
				// The state moves a Time.deltaTime fraction of the gap each call. From 0.5 toward
				// 0 with deltaTime 0.02 it becomes 0.49, a 0.196 forward offset, and it snaps once
				// within 0.01.
				this.inversorLerpingState[i] = Mathf.Lerp(this.inversorLerpingState[i], targetInversor, Time.deltaTime);
				if (Mathf.Abs(targetInversor - this.inversorLerpingState[i]) < 0.01)
				{
					this.inversorLerpingState[i] = targetInversor;
				}
				this.InversorsPositive[i].localPosition = Vector3.forward * 0.4f * this.inversorLerpingState[i];
			}
		}
	}

	public override void SetFlaps(float Value)
	{
		// Under 5 selects index 0, and 5, 12.5, 20 and 32.5 begin indices 1 to 4. For example, 10
		// gives index 1, StallSpeed 56, a coefficient of 13 from the array and 0. NaN matches no
		// band and changes only Flaps.
		this.Flaps = Value;
		if (Value < 5f)
		{
			this.targetFlapsPositionIndex = 0;
			this.StallSpeed = 58f;
			this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[this.targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0f;
			return;
		}
		if (Value >= 5f && Value < 12.5f)
		{
			this.targetFlapsPositionIndex = 1;
			this.StallSpeed = 56f;
			this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[this.targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0f;
			return;
		}
		if (Value >= 12.5f && Value < 20f)
		{
			this.targetFlapsPositionIndex = 2;
			this.StallSpeed = 54f;
			this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[this.targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0.1f;
			return;
		}
		if (Value >= 20f && Value < 32.5f)
		{
			this.targetFlapsPositionIndex = 3;
			this.StallSpeed = 52f;
			this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[this.targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0.15f;
			return;
		}
		// 32.5 and above selects the last position.
		if (Value >= 32.5f)
		{
			this.targetFlapsPositionIndex = 4;
			this.StallSpeed = 50f;
			this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[this.targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0.2f;
		}
	}

	/// <summary>
	/// SetFlaps reads one entry per flap position 0 to 4, so the array must keep at least five
	/// entries.
	/// </summary>
	public float[] CoefficienteAerodinamicitaPerFlaps = new float[]
	{
		12.5f,
		13f,
		13.5f,
		14f,
		14.5f
	};

	public GameObject goRudderV2;

	public GameObject goRudderV2b;

	/// <summary>
	/// The 99999 start value tells SetAirbrake that nothing has been applied yet.
	/// </summary>
	private float lastAirBrakeAngle = 99999f;

	/// <summary>
	/// The -999999 start value forces the first SetTail call to set the AsseV surfaces.
	/// </summary>
	private float lastAssetV = -999999f;
}
