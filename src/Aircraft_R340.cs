/*
 * Animates one aircraft type's moving parts on top of the shared Aircraft step. FixedUpdate runs
 * the base update, then plays flap transition clips and flap sounds whenever the target flap stage
 * differs from the current one. SetAirbrake eases the spoilers toward a maximum of 40 degrees.
 * SetTail sets the aileron, rudder and elevator angles on every call. RenderInversor turns two
 * pairs of reverser parts per engine. The landing-gear methods switch wheel objects on and off and
 * move a damaged wheel according to the damage manager.
 */
using UnityEngine;

public class Aircraft_R340: Aircraft 
{

    /// <summary>
    /// The value 99999 means no spoiler angle has been written yet, so the first SetAirbrake call
    /// snaps to the target instead of easing.
    /// </summary>
    private float lastAirBrakeAngle = 99999;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // An index of -1 marks flaps that are not set up yet. The model snaps to the target stage
        // by playing its single-stage clip from the start at speed 3.
        if(currenFlapsPositionIndex == -1)
        {
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }

        
        
        // A new transition waits until the previous clip has stopped playing, so changing the
        // target mid-motion does not cut the clip short.
        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();

                // Clips are named with the lower stage, then the higher stage. Going from 0 to 2
                // plays flaps02 forward.
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                else if(targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    // Going from 2 to 0 plays the same flaps02 clip backwards, starting at its
                    // end.
                    lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }

                // The current index is updated when the clip starts. The IsPlaying check above is
                // what holds back the next transition.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }

        // After the clip ends, the loop sound is stopped and the end sound is played.
        if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.GetComponent<AudioSource>().Stop();

            goAudioFlap_End.GetComponent<AudioSource>().Play();
        }

    }

    protected override void SetAirbrake()
    {
        // Full airbrake gives -40 degrees about local X.
        float tagAir = -AirBrake * 40;

        if (tagAir != lastAirBrakeAngle)
        {
            // Each call eases the angle toward the target by Time.deltaTime * 2 of the remaining
            // gap, overridden on the first call by the sentinel check.
            float currAir = Mathf.LerpAngle(lastAirBrakeAngle, tagAir, Time.deltaTime * 2);
            if (lastAirBrakeAngle == 99999)
                currAir = tagAir;

            // Snapping within 0.01 degrees makes the values exactly equal, so later calls skip the
            // spoiler loop.
            if (Mathf.Abs(currAir - tagAir) < 0.01f)
                currAir = tagAir;

            foreach(GameObject go in goSpoilersx)
                go.transform.localEulerAngles = new Vector3(currAir, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);
            
            lastAirBrakeAngle = currAir;
        }
    }

    protected override void SetTail()
    {
        // Opposite aileron deflection: with AsseH 1, the left surface gets +30 degrees and the
        // right surface -30 degrees about X.
        aileronLeftAngle = -AsseH * 30;
        aileronRightAngle = AsseH * 30;

        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle,
                                                               goAileronLeft.transform.localEulerAngles.y,
                                                               goAileronLeft.transform.localEulerAngles.z);
        
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle,
                                                                goAileronRight.transform.localEulerAngles.y,
                                                                goAileronRight.transform.localEulerAngles.z);




        float RudderAngle = -RudderValue * 15;

        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x,
                                                          RudderAngle,
                                                          goRudder.transform.localEulerAngles.z);


        // The elevators are written on every call, tilted AsseV * 20 degrees about X.
        goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20,
                                                           goRudderV.transform.localEulerAngles.y,
                                                           goRudderV.transform.localEulerAngles.z);

        goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20,
                                                            goRudderVb.transform.localEulerAngles.y,
                                                            goRudderVb.transform.localEulerAngles.z);

    }

    public override void HideLandingGears()
    {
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

        // A wheel object is left inactive only if the gear is damaged and that wheel is the one
        // involved. The back wheel object is always active.
        wheelFrontScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Front));
        wheelLeftScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Left));
        wheelRightScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Right));
        wheelBackScript.SetActive(true);

        // Only the involved wheel is offset: the back wheel moves 0.245 sideways for Right or Left
        // damage, or the front wheel moves 1.245 up and 1.145 forward for Front damage.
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
            // Without damage, both wheels return to their stored base positions.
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
            // An engine that is not Started drives its reversers back to 0, whatever inversori
            // holds.
            float tagV = inversori;

            if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
            {
                tagV = 0;
                
            }

            // The eased value for each engine moves by Time.deltaTime of the gap and snaps once
            // within 0.01, so it stops updating once it reaches the target.
            if (tagV != inversorLerpingState[i])
            {
                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], tagV, Time.deltaTime);
                if (Mathf.Abs(tagV - inversorLerpingState[i]) < 0.01)
                    inversorLerpingState[i] = tagV;

                // Each engine owns two consecutive slots in both arrays, i*2 and i*2+1. For engine
                // 1 at full state, slots 2 and 3 are set to -24 degrees about Y in
                // InversorsNegative and +24 degrees in InversorsPositive, with X and Z set to 0.
                for(int j = 0; j < 2; j++)
                {
                    InversorsNegative[i*2 + j].localEulerAngles = -Vector3.up * 24 * inversorLerpingState[i];
                    InversorsPositive[i*2 + j].localEulerAngles = Vector3.up * 24 * inversorLerpingState[i];

                }
            }
        }

    }



}
