/*
 * Drives another aircraft type's visible moving parts on top of the Aircraft base class: flap
 * animations and sounds, spoilers, ailerons, rudder, four elevator surfaces, landing-gear
 * visibility and per-engine thrust reversers. SetFlaps picks a target flap index and sets stall
 * speed and coefficients from a table. FixedUpdate then animates the flaps from the current index
 * to that target, one clip at a time. The spoilers and reversers ease toward their targets over
 * successive calls and snap once close. Sentinel fields force the first SetAirbrake and SetTail
 * calls to write their angles.
 */
using UnityEngine;

public class Aircraft_R30 : Aircraft
{
    /// <summary>
    /// Second pair of elevator surfaces, moved together with goRudderV and goRudderVb. Both must be
    /// assigned, because SetTail writes them whenever AsseV changes.
    /// </summary>
    public GameObject goRudderV2;
    public GameObject goRudderV2b;

    /// <summary>
    /// The sentinel 99999 makes the first SetAirbrake call jump to the target. The eased angle
    /// lives here instead of being read back from the transform, whose localEulerAngles Unity
    /// normalizes to 0–360.
    /// </summary>
    private float lastAirBrakeAngle = 99999;
    /// <summary>
    /// Starts at -999999, so the first SetTail call writes all four elevator surfaces unless AsseV
    /// equals that value. Later calls skip them while AsseV is unchanged.
    /// </summary>
    private float lastAssetV = -999999;

    /// <summary>
    /// SetFlaps indexes this array with 0 to 4, so it must keep at least five entries. An
    /// inspector-serialized value replaces these defaults.
    /// </summary>
    public float[] CoefficienteAerodinamicitaPerFlaps = { 12.5f, 13f, 13.5f, 14, 14.5f };

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // The value -1 marks the flaps as unplaced. The model takes the target's rest clip, such
        // as "flaps3", played at triple speed, without starting any flap sound.
        if (currenFlapsPositionIndex == -1)
        {
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString();
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }
        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            // No new transition starts while the previous clip plays, so a target changed mid-move
            // is handled after that clip ends.
            if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();
                // Extending from 1 to 3 plays the shared clip "flaps13" forward from time 0.
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + (currenFlapsPositionIndex).ToString() + (targetFlapsPositionIndex).ToString();
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);

                }
                else if (targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    // Retracting from 3 to 1 plays that same "flaps13" clip backwards from its end
                    // at speed -1.
                    lastFlapsAnimationName = "flaps" + (targetFlapsPositionIndex).ToString() + (currenFlapsPositionIndex).ToString();
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                // The current index takes the target as soon as the clip starts, not when it
                // finishes.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }

        // Once the transition clip has ended while the loop sound is still playing, the loop stops
        // and the end sound plays.
        if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
            goAudioFlap_End.GetComponent<AudioSource>().Play();
        }
    }

    protected override void SetAirbrake()
    {
        // The spoilers open further here: AirBrake 1 gives -60 degrees and 0.5 gives -30.
        float TargetAngle = -(AirBrake * 60);

        if (TargetAngle != lastAirBrakeAngle)
        {
            // With deltaTime 0.02 the step fraction is 0.04, so spoilers going from 0 to -60 read
            // -2.4 and then -4.704.
            float t = Mathf.LerpAngle(lastAirBrakeAngle, TargetAngle, Time.deltaTime * 2);

            if (lastAirBrakeAngle == 99999)
                t = TargetAngle;

            // Without this snap the angle would approach the target without reaching it, and the
            // spoilers would be rewritten on every call.
            if (Mathf.Abs(t - TargetAngle) < 0.01f)
                t = TargetAngle;

            foreach (GameObject spoiler in goSpoilersx)
            {
                spoiler.transform.localEulerAngles = new Vector3(t, spoiler.transform.localEulerAngles.y, spoiler.transform.localEulerAngles.z);
            }
            lastAirBrakeAngle = t;
        }

    }

    protected override void SetTail()
    {
        // With AsseH 0.5 the left aileron's x rotation becomes 15 and the right's -15, after the
        // double negation.
        aileronLeftAngle = -(AsseH * 30);
        aileronRightAngle = AsseH * 30;
        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

        // Rudder and ailerons update on every call, before the elevator early return. RudderValue
        // -1 gives a yaw of 15 degrees.
        float rudder = -(RudderValue * 15);
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, rudder, goRudder.transform.localEulerAngles.z);

        if (AsseV == lastAssetV)
            return;
        // All four elevator surfaces share one pitch of AsseV times 20, so AsseV 0.25 gives 5
        // degrees.
        goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
        goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
        goRudderV2.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2.transform.localEulerAngles.y, goRudderV2.transform.localEulerAngles.z);
        goRudderV2b.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2b.transform.localEulerAngles.y, goRudderV2b.transform.localEulerAngles.z);

        this.lastAssetV = AsseV;
    }

    public override void HideLandingGears()
    {
        // Every wheel object and landing mesh is switched off, regardless of damage.
        LandingGearVisible = false;
        wheelFrontScript.SetActive(false);
        wheelLeftScript.SetActive(false);
        wheelRightScript.SetActive(false);
        wheelBackScript.SetActive(false);
        foreach (GameObject obj in goLandingMeshesOn)
        {
            obj.SetActive(false);
        }
    }

    public override void ShowLandingGears()
    {
        LandingGearVisible = true;
        // Only the damaged main wheel named by gearInvolved stays off, and the back wheel is
        // always on.
        wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
        wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
        wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
        wheelBackScript.SetActive(true);

        // In this branch, wheels not named by gearInvolved keep their previous position. Only the
        // undamaged branch resets both.
        if (damageManager.gear.isCurrentyDamaged)
        {
            //sposto carrello
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
            {
                // Right damage shifts the back wheel +0.245 on local x, and left damage shifts it
                // -0.245.
                this.wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f;
            }
            else if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
            {
                this.wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * 0.245f;
            }
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
            {
                // A damaged front gear lifts the front wheel 1.245 and moves it 1.145 forward.
                this.wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward * 1.145f;
            }
        }
        else
        {
            this.wheelBack.transform.localPosition = wheelBackPosition;
            this.wheelFront.transform.localPosition = wheelFrontPosition;
        }

        foreach (GameObject obj in goLandingMeshesOn)
        {
            obj.SetActive(true);
        }
    }

    protected override void RenderInversor()
    {
        //INVERSOR
        // The loop bound comes from the level's active aircraft while the body indexes this
        // aircraft's engines, so both arrays and inversorLerpingState must be at least that long.
        for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
        {
            // Every started engine shares the same target, inversori.
            float tempInversorTargetAngle = inversori;
            // An engine that is not Started drives its own reverser back to 0.
            if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
            {
                tempInversorTargetAngle = 0;
            }
            // A reverser's position is written only while its state differs from its target. Once
            // snapped, it gets no further writes.
            if (tempInversorTargetAngle != inversorLerpingState[i])
            {
                // Each call covers Time.deltaTime of the remaining gap. With deltaTime 0.02, a
                // state of 0 heading to 1 becomes 0.02 and then 0.0396.
                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], tempInversorTargetAngle, Time.deltaTime * 1);
                // The 0.01 snap lets the state equal the target exactly, which ends the writes
                // guarded above.
                if (Mathf.Abs(tempInversorTargetAngle - inversorLerpingState[i]) < 0.01)
                {
                    inversorLerpingState[i] = tempInversorTargetAngle;
                }
                // The reverser part slides along local z at 0.4 units per unit of state, so state
                // 1 puts it at 0.4 and 0.5 at 0.2. Its local x and y are set to 0.
                InversorsPositive[i].localPosition = Vector3.forward * 0.4f * inversorLerpingState[i];
            }
        }
    }

    public override void SetFlaps(float Value)
    {
        Flaps = Value;
        // Uses the same five Value bands as below, with higher stall speeds. For example, Value 25
        // gives index 3, StallSpeed 52, coefficient 14 and CoefficientePortanzaFlap 0.15. A NaN
        // Value matches no band and changes only Flaps.
        if (Value < 5f)
        {
            targetFlapsPositionIndex = 0;
            StallSpeed = 58;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 5f && Value < 12.5f)
        {
            targetFlapsPositionIndex = 1;
            StallSpeed = 56;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 12.5f && Value < 20f)
        {
            targetFlapsPositionIndex = 2;
            StallSpeed = 54;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.1f;
        }
        else if (Value >= 20f && Value < 32.5f)
        {
            targetFlapsPositionIndex = 3;
            StallSpeed = 52;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.15f;
        }
        else if (Value >= 32.5f)
        {
            targetFlapsPositionIndex = 4;
            StallSpeed = 50;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.2f;
        }
    }
}
