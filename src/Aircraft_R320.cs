/*
 * Drives the visible moving parts of one aircraft type on top of the shared Aircraft behaviour.
 * FixedUpdate first runs the base step, then plays flap animations and their start, loop and end
 * sounds whenever the current flap stage differs from the target stage. SetFlaps maps a flap value
 * to that target stage and sets the stall speed and two aerodynamic coefficients; the animation
 * catches up on later fixed steps. SetAirbrake, SetTail and RenderInversor turn control inputs
 * into local rotations or positions of the spoilers, control surfaces and reverser parts, using
 * easing and cached last values so that unchanged inputs skip work. The landing-gear methods
 * switch wheel objects on and off and move a damaged wheel according to the damage manager's gear
 * state.
 */
using UnityEngine;


public class Aircraft_R320 : Aircraft 
{
    /// <summary>
    /// Extra elevator surfaces that SetTail tilts by the same AsseV * 20 angle as goRudderV and
    /// goRudderVb.
    /// </summary>
    public GameObject goRudderV2;
    public GameObject goRudderV2b;
    /// <summary>
    /// Last spoiler angle written by SetAirbrake. The value 99999 means nothing has been written
    /// yet, so the first call snaps to the target instead of easing toward it.
    /// </summary>
    private float lastAirBrakeAngle = 99999;

    /// <summary>
    /// Last AsseV applied to the four elevator objects. Starting at -999999 makes sure the first
    /// SetTail call writes them.
    /// </summary>
    private float lastAssetV = -999999;

    /// <summary>
    /// Coefficient for each flap stage, read by SetFlaps at index 0 to 4. The array needs at least
    /// five entries, or the higher stages throw IndexOutOfRangeException.
    /// </summary>
    public float[] CoefficienteAerodinamicitaPerFlaps = new float[]{12.5f,13f,13.50f,14f,14.5f} ;

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // An index of -1 marks flaps that are not set up yet. The model snaps to the target stage
        // by playing that stage's single clip, for example flaps2, from its start at triple speed.
        if(currenFlapsPositionIndex == -1)
        {
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }

        
        
        // A new transition starts only after the previous clip has stopped. A target change made
        // while the flaps are moving therefore waits for the running clip to finish.
        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();

                // Transition clips are named with the lower stage first, then the higher stage.
                // Going up from 1 to 3 plays flaps13 forward from time 0.
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                else if(targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    // Going down from 3 to 1 reuses flaps13. It starts at the clip's end
                    // (normalizedTime 1) with speed -1, so the clip plays backwards.
                    lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }

                // The current index jumps to the target when the clip starts, not when it ends.
                // Only the IsPlaying check above holds back the next change.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }

        // Once the clip has finished but the loop sound still plays, the loop sound is swapped for
        // the end sound. The loop sound is only started together with a transition clip above.
        if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.GetComponent<AudioSource>().Stop();

            goAudioFlap_End.GetComponent<AudioSource>().Play();
        }

    }

    protected override void SetAirbrake()
    {
        // Full airbrake (AirBrake 1) gives -60 degrees about the local X axis.
        float tagAir = -AirBrake * 60;

        if (tagAir != lastAirBrakeAngle)
        {
            // Each call eases the angle toward the target by Time.deltaTime * 2 of the remaining
            // gap. LerpAngle takes the shorter way round.
            float currAir = Mathf.LerpAngle(lastAirBrakeAngle, tagAir, Time.deltaTime * 2);
            // This check overrides the lerp, so the first call does not swing from 99999.
            if (lastAirBrakeAngle == 99999)
                currAir = tagAir;

            // Snapping within 0.01 degrees makes tagAir exactly equal to lastAirBrakeAngle. After
            // that, the outer check skips every spoiler write until the input changes.
            if (Mathf.Abs(currAir - tagAir) < 0.01f)
                currAir = tagAir;

            foreach(GameObject go in goSpoilersx)
                go.transform.localEulerAngles = new Vector3(currAir, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);
            
            lastAirBrakeAngle = currAir;
        }
    }

    protected override void SetTail()
    {
        // The ailerons deflect in opposite directions. With AsseH 0.5, the negation below gives
        // the left surface +15 degrees and the right surface -15 degrees about X.
        aileronLeftAngle = -AsseH * 30;
        aileronRightAngle = AsseH * 30;

        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle,
                                                               goAileronLeft.transform.localEulerAngles.y,
                                                               goAileronLeft.transform.localEulerAngles.z);
        
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle,
                                                                goAileronRight.transform.localEulerAngles.y,
                                                                goAileronRight.transform.localEulerAngles.z);




        // The rudder yaws up to 15 degrees about local Y, with the opposite sign to RudderValue.
        float RudderAngle = -RudderValue * 15;

        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x,
                                                          RudderAngle,
                                                          goRudder.transform.localEulerAngles.z);
        // Only the elevator writes are skipped when AsseV is unchanged. The ailerons and rudder
        // above are rewritten on every call.
        if (AsseV == lastAssetV)
            return;
        // Each of the four elevator surfaces tilts AsseV * 20 degrees about X while keeping its Y
        // and Z angles; for example, AsseV 0.5 gives 10 degrees.
        goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20,
                                                           goRudderV.transform.localEulerAngles.y,
                                                           goRudderV.transform.localEulerAngles.z);

        goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20,
                                                            goRudderVb.transform.localEulerAngles.y,
                                                            goRudderVb.transform.localEulerAngles.z);

        goRudderV2.transform.localEulerAngles = new Vector3(AsseV * 20,
                                                           goRudderV2.transform.localEulerAngles.y,
                                                           goRudderV2.transform.localEulerAngles.z);

        goRudderV2b.transform.localEulerAngles = new Vector3(AsseV * 20,
                                                            goRudderV2b.transform.localEulerAngles.y,
                                                            goRudderV2b.transform.localEulerAngles.z);
        lastAssetV = AsseV;
    }

    public override void HideLandingGears()
    {
        // Clears the visibility flag, then deactivates every wheel object and each mesh in
        // goLandingMeshesOn.
        LandingGearVisible = false;

        wheelFrontScript.SetActive(false);
        wheelLeftScript.SetActive(false);
        wheelRightScript.SetActive(false);
        wheelBackScript.SetActive(false);

        foreach (GameObject go in goLandingMeshesOn)
            go.SetActive(false);
    }

    public override void ShowLandingGears()
    {
        LandingGearVisible = true;

        // A wheel object stays inactive only when the gear is damaged and that wheel is the one
        // involved. The back wheel object is always reactivated.
        wheelFrontScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Front));
        wheelLeftScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Left));
        wheelRightScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Right));
        wheelBackScript.SetActive(true);

        // When the gear is damaged, only the involved wheel moves. For Right damage the back wheel
        // shifts 0.245 units right, and for Left damage 0.245 units left. For Front damage the
        // front wheel moves 1.245 up and 1.145 forward. Any other wheel keeps its current local
        // position.
        if (damageManager.gear.isCurrentyDamaged)
        {
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
            {
                wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f ;
            }
            else if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
            {
                wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * 0.245f;
            }

            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
            {
                wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward * 1.145f;
            }

        }
        else
        {
            // Undamaged gear restores both stored base positions, which undoes any earlier damage
            // offset.
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }


        foreach (GameObject go in goLandingMeshesOn)
            go.SetActive(true);
    }

    protected override void RenderInversor()
    {
        for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
        {
            // Each engine's reverser target is the shared inversori value, forced to 0 while that
            // engine is not in the Started state.
            float tagV = inversori;

            if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
            {
                tagV = 0;
            }

            // inversorLerpingState holds one eased value per engine. Each call moves it by
            // Time.deltaTime of the remaining gap, and it snaps to the target once within 0.01.
            if (tagV != inversorLerpingState[i])
            {
                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], tagV, Time.deltaTime);
                if (Mathf.Abs(tagV - inversorLerpingState[i]) < 0.01)
                    inversorLerpingState[i] = tagV;

                // The part's local position becomes (0, 0, 0.4 * state); for example, a state of
                // 0.5 puts it at z = 0.2.
                InversorsPositive[i].localPosition = Vector3.forward * .4f * inversorLerpingState[i];
            }
        }

    }

    /// <summary>
    /// Maps the flap value to a stage 0 to 4: below 5, 5 to below 12.5, 12.5 to below 20, 20 to
    /// below 32.5, 32.5 and above.
    /// </summary>
    public override void SetFlaps(float Value)
    {
        // Only the target stage is set here; FixedUpdate animates toward it on later steps. For
        // example, 15 falls in the band from 12.5 to below 20. That gives stage 2, stall speed 54,
        // coefficient 13.5 from the array and flap lift 0.1.
        Flaps = Value;

        if (Value < 5)
        {
            targetFlapsPositionIndex = 0;

            StallSpeed = 58;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0f;
        } 
        else if (Value >= 5 && Value < 12.5f)
        {
            targetFlapsPositionIndex = 1;

            StallSpeed = 56;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0f;

        }
        else if (Value >= 12.5f && Value < 20)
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
