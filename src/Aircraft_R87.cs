/*
 * Moves this aircraft's visible parts and plays its flap sounds: flap animation clips with start,
 * loop and end sounds, spoiler angles, ailerons, rudder and four AsseV surfaces, landing-gear
 * visibility with damaged-gear offsets, and the travel of each engine's inversor. SetFlaps only
 * records a target flap index and flight values. FixedUpdate later turns the gap between the
 * target and current index into one animation clip at a time. The angle methods remember the last
 * value they wrote, so unchanged input skips transform writes, and their starting sentinel values
 * force the first write.
 */
using UnityEngine;

public class Aircraft_R87 : Aircraft
    {
        /// <summary>
        /// Extra surfaces that SetTail turns with the same AsseV angle as goRudderV and goRudderVb.
        /// </summary>
        public GameObject goRudderV2;
        public GameObject goRudderV2b;
        
        /// <summary>
        /// Sentinel that SetAirbrake recognises, so its first call snaps straight to the target
        /// instead of easing from this value.
        /// </summary>
        private float lastAirBrakeAngle = 99999f;
        
        /// <summary>
        /// Starting value that no normal AsseV input equals, so the first SetTail call always
        /// writes the four AsseV surfaces.
        /// </summary>
        private float lastAssetV = -999999f;

        /// <summary>
        /// True once the flap start sound has played for the current movement, so chained
        /// transitions play it only once; it is cleared when the end sound plays.
        /// </summary>
        private bool FlapStart = false;

        //Added an array to associate the flap's position with specific aerodynamic coefficient. Thanks to this implementation, we can create a
        //clear distinction in the aerodynamic behavior for each flap position
        public float[] CoefficienteAerodinamicitaPerFlaps = new float[] { 11.1f, 11.6f, 12.2f, 12.7f, 13.3f };
        
        protected override void FixedUpdate()
        {
              base.FixedUpdate();
                
                // An index of -1 means the flaps have not been placed yet, so the target
                // position's own clip is played from its start at triple speed.
                if(currenFlapsPositionIndex == -1)
                {
                    Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
                    currenFlapsPositionIndex = targetFlapsPositionIndex; // takes the final flaps position
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString(); // save the actual position of the flap
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f; // the flap starts playing from the beginning of the animation
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3f;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                    FlapStart = false;
                }

                if(targetFlapsPositionIndex != currenFlapsPositionIndex) // we verify if target flaps diffent from the actual position of the flaps
                {
                    // A new transition starts only after the previous clip has finished, so moves
                    // happen one clip at a time.
                    if(lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)) // not playing animation?
                    {
                        if(!FlapStart)
                        {
                            this.goAudioFlap_Start.GetComponent<AudioSource>().Play();
                            FlapStart = true;
                        }
                        this.goAudioFlap_Loop.GetComponent<AudioSource>().Play();

                        // Clips are named by the lower index and then the higher one; going from 1
                        // to 3 plays "flaps13" forward from time 0.
                        if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                        {
                            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString() + targetFlapsPositionIndex.ToString();
                            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f; // start the animation
                            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1f;

                            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                        }
                        else if (targetFlapsPositionIndex < currenFlapsPositionIndex)
                        {
                            // Going from 3 to 1 reuses "flaps13", started at its end
                            // (normalizedTime 1) and played at speed -1 so it runs backwards.
                            lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex.ToString() + currenFlapsPositionIndex.ToString();
                            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1f;
                            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1f;
                            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                        }

                        // The current index takes the target as soon as the clip starts, so a
                        // target changed mid-move is handled once this clip ends.
                        currenFlapsPositionIndex = targetFlapsPositionIndex; // we update the actual position of the flaps with the target position


                    }
                }

                // The loop sound stops and the end sound plays on the first step where the flap
                // clip is no longer playing.
                if (this.goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)){
                    this.goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
                    this.goAudioFlap_End.GetComponent<AudioSource>().Play();
                    FlapStart = false;
                }
        }
        
         protected override void SetAirbrake()
        {
            // AirBrake 0.5 gives a target of -30 degrees on each spoiler's X axis.
            float target = -this.AirBrake * 60f;
            if (target != this.lastAirBrakeAngle)
            {
                // Each call moves Time.deltaTime * 2 of the remaining angle, taking the shortest
                // way round.
                float angle = Mathf.LerpAngle(this.lastAirBrakeAngle, target, Time.deltaTime * 2f);
                if (this.lastAirBrakeAngle == 99999f)
                {
                    angle = target;
                }
                // Snaps once within 0.01 degrees, so the target is reached exactly and the outer
                // check then skips further writes.
                if (Mathf.Abs(angle - target) < 0.01f)
                {
                    angle = target;
                }
                foreach (GameObject spoiler in this.goSpoilersx)
                {
                    // Only X is replaced; Y and Z keep their current values.
                    spoiler.transform.localEulerAngles = new Vector3(angle, spoiler.transform.localEulerAngles.y, spoiler.transform.localEulerAngles.z);
                }
                this.lastAirBrakeAngle = angle;
            }
        }

        protected override void SetTail()
        {
            // The two angles have opposite signs and are negated when applied, so AsseH 0.5 sets
            // the left aileron's X to 15 and the right one's to -15.
            this.aileronLeftAngle = -this.AsseH * 30f;
            this.aileronRightAngle = this.AsseH * 30f;
            this.goAileronLeft.transform.localEulerAngles = new Vector3(-this.aileronLeftAngle, this.goAileronLeft.transform.localEulerAngles.y, this.goAileronLeft.transform.localEulerAngles.z);
            this.goAileronRight.transform.localEulerAngles = new Vector3(-this.aileronRightAngle, this.goAileronRight.transform.localEulerAngles.y, this.goAileronRight.transform.localEulerAngles.z);
            // RudderValue 1 turns the rudder to -15 degrees about Y.
            float rudder = -this.RudderValue * 15f;
            this.goRudder.transform.localEulerAngles = new Vector3(this.goRudder.transform.localEulerAngles.x, rudder, this.goRudder.transform.localEulerAngles.z);
            // The AsseV surfaces are written only when AsseV has changed since the last write,
            // while the ailerons and rudder are written on every call.
            if (this.AsseV == this.lastAssetV)
            {
                return;
            }
            // AsseV 1 sets all four surfaces to 20 degrees on X.
            this.goRudderV.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderV.transform.localEulerAngles.y, this.goRudderV.transform.localEulerAngles.z);
            this.goRudderVb.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderVb.transform.localEulerAngles.y, this.goRudderVb.transform.localEulerAngles.z);
            this.goRudderV2.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderV2.transform.localEulerAngles.y, this.goRudderV2.transform.localEulerAngles.z);
            this.goRudderV2b.transform.localEulerAngles = new Vector3(this.AsseV * 20f, this.goRudderV2b.transform.localEulerAngles.y, this.goRudderV2b.transform.localEulerAngles.z);
            this.lastAssetV = this.AsseV;
        }

        public override void HideLandingGears()
        {
            // Turns off every wheel object and every mesh in goLandingMeshesOn.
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
            // A wheel stays hidden only when the gear is damaged and that wheel is the one
            // involved; the back wheel is always shown.
            this.wheelFrontScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
            this.wheelLeftScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
            this.wheelRightScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || this.damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
            this.wheelBackScript.SetActive(true);
            // When the gear is damaged, a damaged right or left gear shifts the back wheel 0.245
            // units toward that side, and a damaged front gear moves the front wheel up 1.245 and
            // forward 1.145. Any wheel not named keeps its current local position.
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
                // With no gear damage, both wheels go back to their stored base positions.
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
            for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
            {
                // The wanted inversor value is inversori, or 0 for any engine that is not in the
                // Started state.
                float targetInversor = this.inversori;
                if (this.goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
                {
                    targetInversor = 0f;
                }
                if (targetInversor != this.inversorLerpingState[i])
                {
                    // Eases toward the wanted value by a Time.deltaTime fraction of the gap, then
                    // snaps within 0.01 so the update stops.
                    this.inversorLerpingState[i] = Mathf.Lerp(this.inversorLerpingState[i], targetInversor, Time.deltaTime);
                    if (Mathf.Abs(targetInversor - this.inversorLerpingState[i]) < 0.01)
                    {
                        this.inversorLerpingState[i] = targetInversor;
                    }
                    // Slides the part along its local forward axis: a state of 1 puts it 0.4 units
                    // forward, and 0 puts it back at the origin.
                    this.InversorsPositive[i].localPosition = Vector3.forward * 0.4f * this.inversorLerpingState[i];
                }
            }
        }

        public override void SetFlaps(float Value)
        {
            this.Flaps = Value;
            // Five bands map Value to indices 0 to 4, with edges at 5, 12.5, 20 and 32.5. For
            // example, 15 gives index 2, StallSpeed 60, CoefficienteAerodinamica 12.2 from
            // CoefficienteAerodinamicitaPerFlaps, and CoefficientePortanzaFlap 0.1. A NaN Value
            // fails every comparison, so only Flaps is updated.
            if (Value < 5f)
            {
                targetFlapsPositionIndex = 0;
                StallSpeed = 68f;
                CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
                CoefficientePortanzaFlap = 0f;
            }
            else if (Value >= 5f && Value < 12.5f)
            {
                targetFlapsPositionIndex = 1;
                StallSpeed = 65f;
                CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
                CoefficientePortanzaFlap = 0f;
            }
            else if (Value >= 12.5f && Value < 20f)
            {
                targetFlapsPositionIndex = 2;
                StallSpeed = 60f;
                CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
                CoefficientePortanzaFlap = 0.1f;
            }
            else if (Value >= 20f && Value < 32.5f)
            {
                targetFlapsPositionIndex = 3;
                StallSpeed = 56f;
                CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
                CoefficientePortanzaFlap = 0.15f;
            }
            else if (Value >= 32.5f)
            {
                targetFlapsPositionIndex = 4;
                StallSpeed = 54f;
                CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
                CoefficientePortanzaFlap = 0.2f;
            }
        }
    }
