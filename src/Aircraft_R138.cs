/*
 * Drives one aircraft type's visible moving parts on top of the Aircraft base class: flap
 * animations and their sounds, spoilers, ailerons, rudder, elevators, landing-gear visibility and
 * night emission. It also holds the flap table that sets stall speed and the aerodynamic
 * coefficients. SetFlaps only picks a target flap index and the physics values. FixedUpdate then
 * plays the clip that moves the model from the current index to that target, and it waits for a
 * running clip to end before starting another. Two sentinel fields make the first SetAirbrake and
 * SetTail calls write their angles, after which they write only on change.
 */
using UnityEngine;

public class Aircraft_R138 : Aircraft
{
    /// <summary>
    /// The sentinel 99999 means no spoiler angle has been applied yet, and SetAirbrake then jumps
    /// straight to the target instead of easing from it. The eased angle is kept here rather than
    /// read back from the transform, because Unity returns localEulerAngles normalized to 0–360.
    /// </summary>
    private float lastAirBrakeAngle = 99999;
    /// <summary>
    /// Starts at -999999, so the first SetTail call writes the elevators unless AsseV already
    /// equals that value. After that they are written only when AsseV changes.
    /// </summary>
    private float lastAssetV = -999999;
    /// <summary>
    /// Aerodynamic coefficient per flap index. SetFlaps reads it with indices 0 to 4, so it must
    /// keep at least five entries. Being public, a serialized inspector value replaces these
    /// defaults.
    /// </summary>
    public float[] CoefficienteAerodinamicitaPerFlaps = { 12.5f, 13f, 13.5f, 14, 14.5f };

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // A value of -1 marks the flaps as not yet placed. The model goes straight to the target's
        // rest clip, for example "flaps2" for index 2, played from its start at triple speed with
        // no flap sound.
        if(currenFlapsPositionIndex == -1)
        {
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps"+currenFlapsPositionIndex.ToString();
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }
        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            // A new transition starts only after the previous clip has stopped. A target changed
            // mid-move is picked up on a later FixedUpdate once the running clip ends, and it
            // moves directly from the new current index.
            if(lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();
                // Each pair of positions shares one clip named lower index then higher, such as
                // "flaps13" for 1 and 3. Extending plays that clip forward from time 0 at speed 1.
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + (currenFlapsPositionIndex).ToString() + (targetFlapsPositionIndex).ToString();
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);

                }
                else if(targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    // Retracting, say from 3 to 1, reuses "flaps13" played backwards from its end
                    // at speed -1, so no separate retract clip is needed.
                    lastFlapsAnimationName = "flaps" + (targetFlapsPositionIndex).ToString() + (currenFlapsPositionIndex).ToString();
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                // The index is updated when the clip starts, not when it ends, so
                // currenFlapsPositionIndex already names the position being moved to.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }

        // Checked on every call: once the transition clip has finished while the loop sound still
        // plays, the loop is swapped for the end sound.
        if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
            goAudioFlap_End.GetComponent<AudioSource>().Play();
        }
    }

    protected override void SetAirbrake()
    {
        // AirBrake 1 gives a spoiler pitch of -50 degrees, and 0.5 gives -25.
        float TargetAngle = -(AirBrake * 50);

        if (TargetAngle != lastAirBrakeAngle)
        {
            // Each call eases by a fraction Time.deltaTime * 2 of the remaining gap. With
            // deltaTime 0.02 and the spoilers going from 0 to -50, the next angles are -2 and then
            // -3.92.
            float t = Mathf.LerpAngle(lastAirBrakeAngle, TargetAngle, Time.deltaTime * 2);

            if (lastAirBrakeAngle == 99999)
                t = TargetAngle;

            // Snapping within 0.01 degrees lets the angle equal the target exactly, so the outer
            // comparison stops any further writes.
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
        // The ailerons deflect opposite each other: AsseH 0.5 stores -15 for the left and 15 for
        // the right. Each value is negated again when applied, so the left x rotation becomes 15
        // and the right -15.
        aileronLeftAngle = -(AsseH * 30);
        aileronRightAngle = AsseH * 30;
        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

        // Ailerons and rudder are written on every call, ahead of the early return that guards
        // only the elevators. RudderValue 1 gives a yaw of -15 degrees.
        float rudder = -(RudderValue * 15);
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, rudder, goRudder.transform.localEulerAngles.z);

        if (AsseV == lastAssetV)
            return;
        // Both elevator surfaces get the same pitch, AsseV times 20, so AsseV -0.5 gives -10
        // degrees.
        goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
        goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);

        this.lastAssetV = AsseV;
    }


    public override void SetNight(bool NightOn)
    {
        // A null EmissionMaterials list is skipped. Otherwise every material gets the night color
        // or black, which turns its emission off.
        if (EmissionMaterials!=null)
        {
            foreach (Material em in EmissionMaterials)
                if (NightOn)
                    em.SetColor("_EmissionColor", new Color(0.5624441f, 0.5661765f, 0.4579369f));
                else
                    em.SetColor("_EmissionColor", Color.black);
        }
    }

    public override void HideLandingGears()
    {
        // Hiding deactivates all four wheel objects and every mesh in goLandingMeshesOn, whatever
        // the damage state.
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
        // A main wheel stays inactive only when the gear is damaged and that wheel is the one
        // named by gearInvolved. The back wheel is always switched on.
        wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
        wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
        wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
        wheelBackScript.SetActive(true);

        // In this branch, wheels not named by gearInvolved keep whatever position they had. Only
        // the undamaged branch restores both wheels to their stored positions.
        if (damageManager.gear.isCurrentyDamaged)
        {
            //sposto carrello
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
            {
                // Right-gear damage shifts the back wheel +0.245 on local x, and left-gear damage
                // shifts it -0.245.
                this.wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f;
            }
            else if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
            {
                this.wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * 0.245f;
            }
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
            {
                // Front-gear damage raises the front wheel 1.245 and moves it 1.145 forward from
                // its stored position.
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


    /// <summary>
    /// Empty override, so this aircraft moves no reverser parts.
    /// </summary>
    protected override void RenderInversor()
    {
    }

    public override void SetFlaps(float Value)
    {
        // Value falls into one of five bands: below 5, 5 to 12.5, 12.5 to 20, 20 to 32.5, and 32.5
        // or more. For example, Value 15 gives index 2, StallSpeed 48, coefficient 13.5 and
        // CoefficientePortanzaFlap 0.1. A NaN Value matches no band, so only Flaps changes. The
        // flap animation follows later in FixedUpdate.
        Flaps = Value;
        if (Value < 5f)
        {
            targetFlapsPositionIndex = 0;
            StallSpeed = 52;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 5f && Value < 12.5f)
        {
            targetFlapsPositionIndex = 1;
            StallSpeed = 50;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 12.5f && Value < 20f)
        {
            targetFlapsPositionIndex = 2;
            StallSpeed = 48;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.1f;
        }
        else if (Value >= 20f && Value < 32.5f)
        {
            targetFlapsPositionIndex = 3;
            StallSpeed = 46;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.15f;
        }
        else if (Value >= 32.5f)
        {
            targetFlapsPositionIndex = 4;
            StallSpeed = 44;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.2f;
        }
    }
}
