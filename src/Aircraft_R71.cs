/*
 * Specialises the shared Aircraft behaviour for one model. Awake sets the burn-effect scales and
 * the FattoreRallentamento copy, then puts the flaps at stage 0 before base.Awake runs. Each
 * physics step, FixedUpdate runs the base step, caps the autopilot altitude rotor once it is
 * found, and poses the flaps on first use. The Set and Render methods turn the shared inputs
 * (AsseH, AsseV, RudderValue, AirBrake, inversori) into local rotations of model parts. The last
 * applied airbrake and elevator values are kept, so an unchanged input skips those writes.
 */
using UnityEngine;

public class Aircraft_R71 : Aircraft
{
    /// <summary>
    /// Cached altitude rotor; it stays null until GameObject.Find succeeds, so FixedUpdate searches
    /// by name every step until then.
    /// </summary>
    private GameObject autopilotAlt = null;

    /// <summary>
    /// Copied into m_FattoreRallentamento once in Awake; because a float is copied, later edits to
    /// this field do not reach the base value.
    /// </summary>
    public float FattoreRallentamento = 1.0f;

    protected override void Awake()
    {
        // Per-axis burn-effect scale, assigned ahead of base.Awake.
        m_goBurnScaleOnX = 1.6f;
        m_goBurnScaleOnY = 1.7f;
        m_goBurnScaleOnZ = 1.6f;

        m_FattoreRallentamento = this.FattoreRallentamento;

        // Sets target flap stage 0 and stall speed 87; CoefficienteAerodinamica uses whatever
        // MaxPower holds here, since base.Awake has not run yet.
        SetFlaps(0.0f);
        base.Awake();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        //Imposto un massimo valore per l'ALT
        if (autopilotAlt == null)
        {
            // If the object exists but lacks GUI_AutopilotRotor_ALT, autopilotAlt is still set, so
            // the search stops and no cap is applied.
            autopilotAlt = GameObject.Find("RotoreALT");
            if (autopilotAlt != null)
            {
                GUI_AutopilotRotor_ALT leva = autopilotAlt.GetComponent<GUI_AutopilotRotor_ALT>();
                if (leva != null)
                {
                    // Applied once, because autopilotAlt is no longer null on later steps.
                    leva.maxValue = 80000.0f;
                }
            }

        }

        // -1 marks flaps not yet posed. The current stage is taken from the target, and its pose
        // clip (stage 0 gives "flaps0") is blended in from its start at triple speed, leaving no
        // transition pending.
        if (currenFlapsPositionIndex == -1)
        {
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString();
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3.0f;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }
    }

    /// <summary>
    /// 99999 is a sentinel for no angle applied yet; the first call sets the spoilers straight to
    /// the target instead of easing from it.
    /// </summary>
    private float lastAirBrakeAngle = 99999.0f;
    protected override void SetAirbrake()
    {
        // ho modificato questa funzione. l'airbrake ora si comporta come alettoni
        // il controllo avviene col mouse
        float newAirBrakeAngle = (-AirBrake * 60.0f);
        // AirBrake maps to -60 degrees per unit around x, so 0.5 gives -30; once the spoilers sit
        // there, calls return without touching transforms.
        if (newAirBrakeAngle == lastAirBrakeAngle)
        {
            return;
        }

        // Eases deltaTime*2 of the way per call, so from 0 toward -30 with deltaTime 0.02 it
        // reaches -1.2. The snap within 0.01 lets the equality check above end the easing.
        float airBrakeInterpolated = Mathf.LerpAngle(lastAirBrakeAngle, newAirBrakeAngle, Time.deltaTime * 2.0f);
        if (lastAirBrakeAngle == 99999.0f)
        {
            airBrakeInterpolated = newAirBrakeAngle;
        }
        if (Mathf.Abs(airBrakeInterpolated - newAirBrakeAngle) < 0.01f)
        {
            airBrakeInterpolated = newAirBrakeAngle;
        }

        // Every goSpoilersx object gets the same x angle, keeping its own y and z.
        foreach (GameObject item in goSpoilersx)
        {
            item.transform.localEulerAngles = new Vector3(airBrakeInterpolated, item.transform.localEulerAngles.y, item.transform.localEulerAngles.z);
        }

        lastAirBrakeAngle = airBrakeInterpolated;
    }

    /// <summary>
    /// Start value that forces the first elevator write.
    /// </summary>
    private float lastAssetV = -999999.0f;
    protected override void SetTail()
    {
        // The negation here cancels the one at the transform, so AsseH 0.5 gives the left aileron
        // x 15 and the right aileron -15.
        aileronLeftAngle = -(AsseH * 30.0f);
        aileronRightAngle = (AsseH * 30.0f);

        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

        // RudderValue 1 gives -15 degrees around y, written to both goRudder and goRudderb.
        rudderAngle = -(RudderValue * 15.0f);

        Transform rudderTr = goRudder.transform;
        rudderTr.localEulerAngles = goRudderb.transform.localEulerAngles = new Vector3(rudderTr.localEulerAngles.x, rudderAngle, goRudder.transform.localEulerAngles.z);

        // Ailerons and rudder are written every call; only the elevator is skipped when AsseV is
        // unchanged.
        if (AsseV == lastAssetV)
        {
            return;
        }

        // With vertical-speed autopilot on and the altitude sensor undamaged, AsseV itself is
        // clamped to ±0.01, so the elevator moves at most 0.2 degrees.
        if (AutoPilot.vsOn && !this.damageManager.altitudeSensor.isCurrentyDamaged)
        {

            AsseV = Mathf.Clamp(AsseV, -0.01f, 0.01f);
        }

        // AsseV 0.5 gives 10 degrees around x on both surfaces; lastAssetV stores the value after
        // any clamp.
        Transform rudderV = goRudderV.transform;
        rudderV.localEulerAngles = goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20.0f, rudderV.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
        lastAssetV = AsseV;
    }



    public override void HideLandingGears()
    {
        LandingGearVisible = false;
        wheelFrontScript.SetActive(false);
        wheelLeftScript.SetActive(false);
        wheelRightScript.SetActive(false);
        wheelBackScript.SetActive(false);
        foreach (GameObject item in goLandingMeshesOn)
        {
            item.SetActive(false);
        }
    }

    public override void ShowLandingGears()
    {
        this.LandingGearVisible = true;
        wheelFrontScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
        wheelLeftScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
        wheelRightScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
        wheelBackScript.SetActive(true);

        // Under damage, the right case shifts the back wheel 0.245 along local +x and the left
        // case shifts it along -x. A front failure raises the front wheel 1.245 and moves it 1.145
        // forward. Stored positions are restored only for undamaged gear.
        if (this.damageManager.gear.isCurrentyDamaged)
        {
            if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
            {
                this.wheelBack.transform.localPosition = wheelBackPosition + (Vector3.right * 0.245f);
            }
            else
            {
                if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
                {
                    this.wheelBack.transform.localPosition = wheelBackPosition - (Vector3.right * 0.245f);
                }
            }

            if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
            {
                this.wheelFront.transform.localPosition = wheelFrontPosition + (Vector3.up * 1.245f) + (Vector3.forward * 1.145f);
            }
        }
        else
        {
            this.wheelBack.transform.localPosition = wheelBackPosition;
            this.wheelFront.transform.localPosition = wheelFrontPosition;
        }

        foreach (GameObject item in goLandingMeshesOn)
        {
            item.SetActive(true);
        }
    }

    protected override void RenderInversor()
    {
        // Only indices present in all three arrays are animated; engines past the shortest array
        // are skipped.
        int minLen = Mathf.Min(InversorsNegative.Length, InversorsPositive.Length);
        minLen = Mathf.Min(minLen, inversorLerpingState.Length);
        for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
        {
            // Engines that are not Started aim for 0, so their inversors fold back; the others
            // follow the shared inversori.
            float targetInversor = inversori;


            if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
                targetInversor = 0.0f;
            if (i < minLen && targetInversor != inversorLerpingState[i])
            {
                // Closes a deltaTime fraction of the gap per call, so 0 toward 1 with deltaTime
                // 0.02 gives 0.02. The snap within 0.01 makes the inequality check stop further
                // writes.
                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], targetInversor, Time.deltaTime);
                if (Mathf.Abs(targetInversor - inversorLerpingState[i]) < 0.01)
                    inversorLerpingState[i] = targetInversor;

                // State 1 turns the pair 24 degrees in opposite x directions; state 0.5 gives 12
                // each.
                InversorsNegative[i].localEulerAngles = (-Vector3.right) * 24.0f * inversorLerpingState[i];
                InversorsPositive[i].localEulerAngles = (Vector3.right) * 24.0f * inversorLerpingState[i];
            }
        }
    }

    /// <summary>
    /// Value picks the stage: below 5 is 0, 5 to 12.5 is 1, 12.5 to 20 is 2, 20 to 32.5 is 3, 32.5
    /// and above is 4. Only the target stage changes here. Stall speed falls 3 per stage, from 87 to 75.
    /// </summary>
    public override void SetFlaps(float Value) // Set a Value = 0 to remove flaps
    {
        Flaps = Value;
        // 465 squared is 216225; each stage divides MaxPower by it and scales the result by 1,
        // 1.05, 1.1, 1.2 or 1.3.
        float SpeedSquareForFlapsEffectMaxRange = 465.0f;
        // Negative values land in stage 0; a NaN Value fails every test, so only Flaps changes.
        if (Value < 5.0f)
        {
            targetFlapsPositionIndex = 0;
            StallSpeed = 87;
            CoefficienteAerodinamica = MaxPower / (SpeedSquareForFlapsEffectMaxRange * SpeedSquareForFlapsEffectMaxRange);
            CoefficientePortanzaFlap = 0.0f;
        }
        else if (Value >= 5.0f && Value < 12.5f)
        {
            targetFlapsPositionIndex = 1;
            StallSpeed = 84;
            CoefficienteAerodinamica = (MaxPower / (SpeedSquareForFlapsEffectMaxRange * SpeedSquareForFlapsEffectMaxRange)) * 1.05f;
            CoefficientePortanzaFlap = 0.0f;
        }
        else if (Value >= 12.5f && Value < 20.0f)
        {
            targetFlapsPositionIndex = 2;
            StallSpeed = 81;
            CoefficienteAerodinamica = (MaxPower / (SpeedSquareForFlapsEffectMaxRange * SpeedSquareForFlapsEffectMaxRange)) * 1.1f;
            CoefficientePortanzaFlap = 0.1f;
        }
        else if (Value >= 20.0f && Value < 32.5f)
        {
            targetFlapsPositionIndex = 3;
            StallSpeed = 78;
            CoefficienteAerodinamica = (MaxPower / (SpeedSquareForFlapsEffectMaxRange * SpeedSquareForFlapsEffectMaxRange)) * 1.2f;
            CoefficientePortanzaFlap = 0.15f;
        }
        else if (Value >= 32.5f)
        {
            targetFlapsPositionIndex = 4;
            StallSpeed = 75;
            CoefficienteAerodinamica = (MaxPower / (SpeedSquareForFlapsEffectMaxRange * SpeedSquareForFlapsEffectMaxRange)) * 1.3f;
            CoefficientePortanzaFlap = 0.2f;
        }

    }




}
