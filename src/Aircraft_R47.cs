/*
 * Turns control values kept by the Aircraft base class into poses and sounds on this model.
 * SetFlaps picks one of five flap positions and sets stall speed and coefficients to match.
 * FixedUpdate then plays the matching flap clip with start, loop and end sounds. SetAirbrake and
 * RenderInversor ease spoilers and reverser meshes toward their targets a step per call, while
 * SetTail and the landing gear methods write poses directly.
 */
using UnityEngine;

public class Aircraft_R47 : Aircraft
{
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		// -1 means no position has been set yet. The model is put straight into the target pose by
		// playing its single-position clip, such as flaps2, at triple speed and without sounds.
		if (this.currenFlapsPositionIndex == -1)
		{
			this.currenFlapsPositionIndex = this.targetFlapsPositionIndex;
			this.lastFlapsAnimationName = "flaps" + this.currenFlapsPositionIndex.ToString();
			this.goModel.GetComponent<Animation>()[this.lastFlapsAnimationName].normalizedTime = 0f;
			this.goModel.GetComponent<Animation>()[this.lastFlapsAnimationName].speed = 3f;
			this.goModel.GetComponent<Animation>().Blend(this.lastFlapsAnimationName, 1f, 0f);
		}
		// A move starts only after the previous clip has stopped, so a target changed mid-move is
		// picked up once that clip ends.
		if (this.targetFlapsPositionIndex != this.currenFlapsPositionIndex && (this.lastFlapsAnimationName == null || !this.goModel.GetComponent<Animation>().IsPlaying(this.lastFlapsAnimationName)))
		{
			this.goAudioFlap_Start.GetComponent<AudioSource>().Play();
			this.goAudioFlap_Loop.GetComponent<AudioSource>().Play();
			// Clip names give the lower index first. Raising from 1 to 3 plays flaps13 forward
			// from normalizedTime 0, while lowering from 3 to 1 plays flaps13 backward from 1 at
			// speed -1. A clip must therefore exist for every pair of positions.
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
			// Set at once so this block does not retrigger while the clip plays.
			this.currenFlapsPositionIndex = this.targetFlapsPositionIndex;
		}
		// The loop sound gives way to the end sound on the first tick its clip is no longer
		// playing.
		if (this.goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !this.goModel.GetComponent<Animation>().IsPlaying(this.lastFlapsAnimationName))
		{
			this.goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			this.goAudioFlap_End.GetComponent<AudioSource>().Play();
		}
	}

	protected override void SetAirbrake()
	{
		// An AirBrake of 1 gives -40 degrees. Each call covers Time.deltaTime*2 of the remaining
		// angle, so with deltaTime 0.02 a move from 0 first reaches -1.6.
		float targetAngle = -this.AirBrake * 40f;
		if (targetAngle != this.lastAirBrakeAngle)
		{
			float angle = Mathf.LerpAngle(this.lastAirBrakeAngle, targetAngle, Time.deltaTime * 2f);
			// 99999 marks that nothing has been applied yet, so the first call snaps to the
			// target.
			if (this.lastAirBrakeAngle == 99999f)
			{
				angle = targetAngle;
			}
			// Snapping makes the stored angle equal the target, so the check above then skips all
			// writes.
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
		// The angles are stored with opposite signs and written negated, so AsseH 0.5 gives the
		// left aileron X 15 and the right X -15.
		this.aileronLeftAngle = -this.AsseH * 30f;
		this.aileronRightAngle = this.AsseH * 30f;
		this.goAileronLeft.transform.localEulerAngles = new Vector3(-this.aileronLeftAngle, this.goAileronLeft.transform.localEulerAngles.y, this.goAileronLeft.transform.localEulerAngles.z);
		this.goAileronRight.transform.localEulerAngles = new Vector3(-this.aileronRightAngle, this.goAileronRight.transform.localEulerAngles.y, this.goAileronRight.transform.localEulerAngles.z);
		float y = -this.RudderValue * 15f;
		this.goRudder.transform.localEulerAngles = new Vector3(this.goRudder.transform.localEulerAngles.x, y, this.goRudder.transform.localEulerAngles.z);
		this.goRudderV.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderV.transform.localEulerAngles.y, this.goRudderV.transform.localEulerAngles.z);
		this.goRudderVb.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderVb.transform.localEulerAngles.y, this.goRudderVb.transform.localEulerAngles.z);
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
		// A wheel object stays off only when gear damage is current and that wheel is the one
		// involved. The back one is always on.
		this.wheelFrontScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
		this.wheelLeftScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
		this.wheelRightScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
		this.wheelBackScript.SetActive(true);
		// Damage shifts the back wheel 0.245 toward the damaged side, or lifts the front one 1.245
		// and moves it forward 1.145. A wheel not named by the damage keeps its last position.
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
		// The loop count comes from the level's active aircraft, so inversorLerpingState and
		// InversorsPositive need at least that many entries.
		for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
		{
			// A reverser eases back to 0 while its engine is not Started.
			float targetInversor = this.inversori;
			if (this.goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
			{
				targetInversor = 0f;
			}
			if (targetInversor != this.inversorLerpingState[i])
			{
				// Easing from 0 toward 1 with deltaTime 0.02 gives a state of 0.02, which is a
				// 0.008 forward offset. Once within 0.01 it snaps and the writes stop.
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
		// The bands start at 5, 12.5, 20 and 32.5, and each step lowers StallSpeed by 2. For
		// example, 15 gives index 2, StallSpeed 61 and coefficients 200 and 0.4. NaN fails every
		// test and changes only Flaps.
		this.Flaps = Value;
		if (Value < 5f)
		{
			this.targetFlapsPositionIndex = 0;
			this.StallSpeed = 65f;
			this.CoefficienteAerodinamica = 95f;
			this.CoefficientePortanzaFlap = 0f;
			return;
		}
		if (Value >= 5f && Value < 12.5f)
		{
			this.targetFlapsPositionIndex = 1;
			this.StallSpeed = 63f;
			this.CoefficienteAerodinamica = 150f;
			this.CoefficientePortanzaFlap = 0.2f;
			return;
		}
		if (Value >= 12.5f && Value < 20f)
		{
			this.targetFlapsPositionIndex = 2;
			this.StallSpeed = 61f;
			this.CoefficienteAerodinamica = 200f;
			this.CoefficientePortanzaFlap = 0.4f;
			return;
		}
		if (Value >= 20f && Value < 32.5f)
		{
			this.targetFlapsPositionIndex = 3;
			this.StallSpeed = 59f;
			this.CoefficienteAerodinamica = 300f;
			this.CoefficientePortanzaFlap = 0.6f;
			return;
		}
		// 32.5 and above selects position 4, with the lowest stall speed and most drag and lift.
		if (Value >= 32.5f)
		{
			this.targetFlapsPositionIndex = 4;
			this.StallSpeed = 57f;
			this.CoefficienteAerodinamica = 400f;
			this.CoefficientePortanzaFlap = 0.8f;
		}
	}

	private float lastAirBrakeAngle = 99999f;
}
