/*
 * Animates one aircraft type's moving parts on top of the shared Aircraft step. FixedUpdate runs
 * the base update, then plays flap transition clips and the matching sounds when the target flap
 * stage differs from the current one. SetFlaps chooses the target stage and sets the stall speed
 * and the aerodynamic and flap-lift coefficients from literal values for each stage. SetAirbrake,
 * SetTail and RenderInversor convert inputs into spoiler, control-surface and reverser poses.
 * Reversers are moved only for engines other than the first and last. The landing-gear methods
 * toggle wheel objects and move a damaged wheel.
 */
using UnityEngine;

public class Aircraft_R380 : Aircraft {

    /// <summary>
    /// The value 99999 means no spoiler angle has been written yet, so the first SetAirbrake call
    /// snaps straight to the target.
    /// </summary>
    private float lastAirBrakeAngle = 99999;

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        

        // The first step after setup (index -1) snaps the model to the target stage's single clip,
        // played from time 0 at speed 3.
        if(currenFlapsPositionIndex == -1)
        {
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }

        
        
        // Transitions are queued behind the running clip: nothing starts until IsPlaying reports
        // the previous clip has stopped.
        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();

                // Going up from 1 to 4 plays flaps14 forward from time 0.
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                else if(targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    // Going down from 4 to 1 plays flaps14 backwards from its end.
                    lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }

                // The current index is set as soon as the clip starts, not when it finishes.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }

        // When the clip has stopped and the loop sound is still playing, the loop sound is
        // replaced by the end sound.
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
            // Eases by Time.deltaTime * 2 of the remaining angle. The sentinel check below
            // replaces this on the first call.
            float currAir = Mathf.LerpAngle(lastAirBrakeAngle, tagAir, Time.deltaTime * 2);
            if (lastAirBrakeAngle == 99999)
                currAir = tagAir;

            // The snap within 0.01 degrees ends the easing exactly, so the outer check stops
            // further spoiler writes.
            if (Mathf.Abs(currAir - tagAir) < 0.01f)
                currAir = tagAir;

            foreach(GameObject go in goSpoilersx)
                go.transform.localEulerAngles = new Vector3(currAir, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);
            
            lastAirBrakeAngle = currAir;
        }
    }

    protected override void SetTail()
    {
        // The ailerons move opposite to each other; for example, AsseH -0.5 gives the left surface
        // -15 degrees and the right surface +15 degrees about X.
        aileronLeftAngle = -AsseH * 30;
        aileronRightAngle = AsseH * 30;

        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle,
                                                               goAileronLeft.transform.localEulerAngles.y,
                                                               goAileronLeft.transform.localEulerAngles.z);
        
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle,
                                                                goAileronRight.transform.localEulerAngles.y,
                                                                goAileronRight.transform.localEulerAngles.z);




        // Rudder yaw is RudderValue scaled to 15 degrees, with the opposite sign.
        float RudderAngle = -RudderValue * 15;

        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x,
                                                          RudderAngle,
                                                          goRudder.transform.localEulerAngles.z);


        // Both elevator objects are written on every call, at AsseV * 20 degrees about X.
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

        // Only the damaged, involved wheel object stays inactive. The back wheel object is always
        // switched on.
        wheelFrontScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Front));
        wheelLeftScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Left));
        wheelRightScript.SetActive(!(damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Right));
        wheelBackScript.SetActive(true);

        // For damage, the back wheel shifts 0.245 right or left to match the involved side, and
        // the front wheel moves 1.245 up and 1.145 forward. The other wheel is not repositioned.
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
            // Without damage, both wheels are reset to their stored base positions.
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }


        foreach (GameObject go in goLandingMeshesOn)
            go.SetActive(true);
    }

    protected override void RenderInversor()
    {
        // The loop skips the first and last engines. With four engines, only indices 1 and 2 are
        // processed.
        for (int i = 1; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length - 1; i++)
        {
            // The target is the shared inversori value, or 0 when this engine is not Started.
            float tagV = inversori;

            if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
            {
                tagV = 0;
                
            }

            // The per-engine eased value moves by Time.deltaTime of the remaining gap and snaps
            // once within 0.01.
            if (tagV != inversorLerpingState[i])
            {
                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], tagV, Time.deltaTime);
                if (Mathf.Abs(tagV - inversorLerpingState[i]) < 0.01)
                    inversorLerpingState[i] = tagV;

                // The reverser array is offset by one: engine 1 drives InversorsPositive[0] and
                // engine 2 drives [1]. The part's local position becomes (0, 0, 0.4 * state).
                InversorsPositive[i - 1].localPosition = Vector3.forward * .4f * inversorLerpingState[i];
            }
        }

    }

    public override void SetFlaps(float Value)
    {
        // Stage bands are below 5, 5 to below 12.5, 12.5 to below 20, 20 to below 32.5, and 32.5
        // and above. For example, 25 gives stage 3, stall speed 59, coefficient 300 and flap lift
        // 0.6. Only the target stage changes here; FixedUpdate animates toward it later.
        Flaps = Value;

        if (Value < 5)
        {
            targetFlapsPositionIndex = 0;

            StallSpeed = 65;
            CoefficienteAerodinamica = 95f;
            CoefficientePortanzaFlap = 0f;
        } 
        else if (Value >= 5 && Value < 12.5f)
        {
            targetFlapsPositionIndex = 1;

            StallSpeed = 63;
            CoefficienteAerodinamica = 150f;
            CoefficientePortanzaFlap = 0.2f;

        }
        else if (Value >= 12.5f && Value < 20)
        {
            targetFlapsPositionIndex = 2;

            StallSpeed = 61;
            CoefficienteAerodinamica = 200;
            CoefficientePortanzaFlap = 0.4f;
        }
        else if (Value >= 20f && Value < 32.5f)
        {
            targetFlapsPositionIndex = 3;

            StallSpeed = 59;
            CoefficienteAerodinamica = 300;
            CoefficientePortanzaFlap = 0.6f;
        }
        else if (Value >= 32.5f)
        {
            targetFlapsPositionIndex = 4;

            StallSpeed = 57;
            CoefficienteAerodinamica = 400;
            CoefficientePortanzaFlap = 0.8f;
        }
    }
}
