/*
 * Specialises the shared Aircraft behaviour for a model with four elevator surfaces and inversor
 * parts that slide along local z. FixedUpdate runs the base step and poses the flaps on first use.
 * It then drives flap transitions as a small state machine: SetFlaps only sets
 * targetFlapsPositionIndex, and FixedUpdate later plays the clip between the current and target
 * stage, with start, loop and end sounds. SetAirbrake, SetTail and RenderInversor turn the shared
 * inputs into local rotations or offsets. The last applied airbrake and elevator values are
 * stored, so an unchanged input skips those writes.
 */
using UnityEngine;

public class Aircraft_R77 : Aircraft
{
    public GameObject goRudderV2; // aletta deriva vrticale sx
    public GameObject goRudderV2b; // aletta deriva vrticale dx

    /// <summary>
    /// Per-stage CoefficienteAerodinamica; SetFlaps indexes it with stages 0 to 4, so it needs at
    /// least five entries.
    /// </summary>
    public float[] CoefficienteAerodinamicitaPerFlaps = { 12.5f, 13.0f, 13.5f, 14.0f, 14.5f };

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // -1 marks flaps not yet posed. The pose clip, such as "flaps2", plays from its start at
        // triple speed, and no loop sound is started for it.
        if (currenFlapsPositionIndex == -1)
        {
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString();
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3.0f;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }


        // gestione flaps
        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    // Raising plays "flaps" + lower + higher forward from its start, so stage 1 to
                    // 3 plays "flaps13".
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString() + targetFlapsPositionIndex.ToString();
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1.0f;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                else
                if (targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    // Lowering plays the same pair clip backwards from its end, so 3 to 1 also
                    // plays "flaps13"; one clip per stage pair serves both directions.
                    lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex.ToString() + currenFlapsPositionIndex.ToString();
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1f;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1.0f;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }

                // The current stage becomes the target at once, while the clip is still playing.
                currenFlapsPositionIndex = targetFlapsPositionIndex;

            }


        }

        // When the loop sound is running but the flap clip has stopped, the loop is swapped for
        // the end sound, closing the start-loop-end sequence.
        if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying
            && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
            goAudioFlap_End.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Sentinel for no angle applied yet; the first call sets the spoilers straight to the target.
    /// </summary>
    private float lastAirBrakeAngle = 99999.0f;
    protected override void SetAirbrake()
    {
        // ho modificato questa funzione. l'airbrake ora si comporta come alettoni
        // il controllo avviene col mouse
        float newAirBrakeAngle = (-AirBrake * 60.0f);
        // AirBrake 1 gives -60 degrees around x; a match with the last applied angle exits early.
        if (newAirBrakeAngle == lastAirBrakeAngle)
        {
            return;
        }

        // Moves deltaTime*2 of the way per call, so from 0 toward -60 with deltaTime 0.02 it
        // reaches -2.4. It snaps within 0.01 so the early exit can take over.
        float airBrakeInterpolated = Mathf.LerpAngle(lastAirBrakeAngle, newAirBrakeAngle, Time.deltaTime * 2.0f);
        if (lastAirBrakeAngle == 99999.0f)
        {
            airBrakeInterpolated = newAirBrakeAngle;
        }
        if (Mathf.Abs(airBrakeInterpolated - newAirBrakeAngle) < 0.01f)
        {
            airBrakeInterpolated = newAirBrakeAngle;
        }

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
        // The negation here cancels the one at the transform, so AsseH 1 turns the left aileron
        // +30 and the right aileron -30 around x.
        aileronLeftAngle = -(AsseH * 30.0f);
        aileronRightAngle = (AsseH * 30.0f);

        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

        // Only goRudder turns, by -15 degrees per unit of RudderValue around y.
        float newRudderAngle = -(RudderValue * 15.0f);
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, newRudderAngle, goRudder.transform.localEulerAngles.z);

        // An unchanged AsseV skips only the elevator; ailerons and rudder are written every call.
        // No autopilot clamp is applied to AsseV here.
        if (AsseV == lastAssetV)
        {
            return;
        }

        // All four elevator surfaces get AsseV*20 around x, so AsseV -0.5 gives -10, and each
        // keeps its own y and z.
        goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20.0f, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
        goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20.0f, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
        goRudderV2.transform.localEulerAngles = new Vector3(AsseV * 20.0f, goRudderV2.transform.localEulerAngles.y, goRudderV2.transform.localEulerAngles.z);
        goRudderV2b.transform.localEulerAngles = new Vector3(AsseV * 20.0f, goRudderV2b.transform.localEulerAngles.y, goRudderV2b.transform.localEulerAngles.z);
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
        // Front, left and right wheels each stay off only when the gear is damaged and that wheel
        // is the one involved; the back wheel is always on.
        wheelFrontScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
        wheelLeftScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
        wheelRightScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
        wheelBackScript.SetActive(true);

        // Under damage, the right case shifts the back wheel 0.245 toward local +x and the left
        // case toward -x. A front failure raises the front wheel 1.245 and moves it 1.145 forward.
        // Only undamaged gear restores both stored positions.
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
        // inversorLerpingState and InversorsPositive are indexed by engine number, so each needs
        // an entry for every engine counted here.
        for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
        {
            // Engines that are not Started aim for 0; the others aim for the shared inversori.
            float targetInversor = inversori;


            if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
                targetInversor = 0.0f;
            if (targetInversor != inversorLerpingState[i])
            {
                // Closes a deltaTime share of the gap per call and snaps within 0.01, after which
                // the inequality check stops further writes.
                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], targetInversor, Time.deltaTime);
                if (Mathf.Abs(targetInversor - inversorLerpingState[i]) < 0.01)
                    inversorLerpingState[i] = targetInversor;

                // The part slides along local z instead of rotating: state 1 puts it 0.4 forward
                // and 0.5 puts it 0.2 forward.
                InversorsPositive[i].localPosition =(Vector3.forward)* 0.4f * inversorLerpingState[i];
            }
        }
    }

    /// <summary>
    /// Value picks the stage: below 5 is 0, 5 to 12.5 is 1, 12.5 to 20 is 2, 20 to 32.5 is 3, 32.5
    /// and above is 4. Only the target stage changes here. Stall speed falls 2 per stage, from 58 to 50.
    /// </summary>
    public override void SetFlaps(float Value) // Set a Value = 0 to remove flaps
    {
        Flaps = Value;
        // Negative values land in stage 0; a NaN Value fails every test and leaves everything but
        // Flaps unchanged.
        if (Value < 5.0f)
        {
            targetFlapsPositionIndex = 0;
            StallSpeed = 58;
            // The coefficient is read from the per-stage array, 12.5 to 14.5 with the defaults,
            // instead of being derived from MaxPower.
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.0f;
        }
        else if (Value >= 5.0f && Value < 12.5f)
        {
            targetFlapsPositionIndex = 1;
            StallSpeed = 56;
            CoefficienteAerodinamica = (CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex]);
            CoefficientePortanzaFlap = 0.0f;
        }
        else if (Value >= 12.5f && Value < 20.0f)
        {
            targetFlapsPositionIndex = 2;
            StallSpeed = 54;
            CoefficienteAerodinamica = (CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex]);
            // The flap lift coefficient is 0 for stages 0 and 1, then 0.1, 0.15 and 0.2.
            CoefficientePortanzaFlap = 0.1f;
        }
        else if (Value >= 20.0f && Value < 32.5f)
        {
            targetFlapsPositionIndex = 3;
            StallSpeed = 52;
            CoefficienteAerodinamica = (CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex]);
            CoefficientePortanzaFlap = 0.15f;
        }
        else if (Value >= 32.5f)
        {
            targetFlapsPositionIndex = 4;
            StallSpeed = 50;
            CoefficienteAerodinamica = (CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex]);
            CoefficientePortanzaFlap = 0.2f;
        }

    }

}
