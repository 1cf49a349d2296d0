/*
 * Drives one aircraft through each physics step. It reads keyboard/joypad axes or device tilt,
 * adds random gusts and autopilot corrections to the control axes AsseH/AsseV, then picks a
 * per-phase update by Stato that turns lift (Portanza), drag (Resistenza) and thrust into
 * Rigidbody forces. Wheel contacts arrive through Atterraggio, which moves Stato toward the ground
 * states and adds wheel damage; UpdateTerra counts those contacts to decide whether the aircraft
 * has lifted off again. The tilt path keeps filter state in lowPassValueq and TempRot, so that
 * state has to be reseeded from the current orientation whenever tilt control starts. For replays,
 * RecordReplayFrame captures per-step state, InitReplay prepares the object once, and
 * SetReplayFrame applies each frame and replays state changes as events.
 */
using UnityEngine;

public class Aircraft : AircraftBase
{
	/// <summary>
	/// The four split flame objects are looked up only in Start and only when Master.Aircraft is
	/// "RU145". Otherwise they stay null and the single goBurnSx/goBurnDx objects are animated
	/// instead.
	/// </summary>
	private GameObject goBurnSx1;
	private GameObject goBurnSx2;
	private GameObject goBurnDx1;
	private GameObject goBurnDx2;

	/// <summary>
	/// Slowdown multiplier used only when goModel is named "R71": in flight with no thrust above
	/// 149, and on the ground while GearBrake is above 0. The default of 1 leaves those values
	/// unchanged.
	/// </summary>
	protected float m_FattoreRallentamento = 1f;

	/// <summary>
	/// Current smoothing weight for the tilt-control filter. Code that reseeds the filter drops it
	/// to 0.001 so smoothing restarts almost frozen, and LowPassFilterq then moves it toward a goal
	/// derived from LowPassFilterFactorTarget. UpdateVolo and UpdateTerra set that target from
	/// speed.
	/// </summary>
	protected float LowPassFilterFactor			= 0.1f;
	public float LowPassFilterFactorTarget		= 0.1f;

	/// <summary>
	/// lowPassValue is the running output of LowPassFilter. lowPassValueq is the smoothed
	/// orientation that LowPassFilterq slerps toward each new tilt target.
	/// </summary>
	protected Vector3 lowPassValue				= Vector3.zero;
	protected Quaternion lowPassValueq			= Quaternion.identity;

	// Input da iphone
	protected Vector3 IphoneAcc;
	/// <summary>
	/// IphoneAccFiltered holds InputManager PitchYaw, with x used as pitch and z as roll, both in
	/// degrees. TempRot is the target Euler rotation built from it; its y part is a heading that is
	/// integrated step by step rather than read from input.
	/// </summary>
	protected Vector3 IphoneAccFiltered;
	protected Vector3 TempRot;
	/// <summary>
	/// Countdown of 5-second windows. When it runs out, the accumulated gust offsets
	/// deltaXX/deltaYY are cleared. It starts at 0, so the first playing step clears them at once.
	/// </summary>
	protected float resetTime					= 0f;

	/// <summary>
	/// Time left before a new random gust is drawn. deltaX/deltaY hold the current gust and
	/// deltaXX/deltaYY its running sum inside the current reset window.
	/// </summary>
	protected float raffica						= 0f;
	public float rafficaDuration				= .5f; // ogni quanto accade la raffica
	public float rafficaStrength				= 0.03f; // ampiezza degli effetti della raffica
	public float deltaX							= 0f; // Nuovo assetto aereo asse X
	public float deltaY							= 0f; // Nuovo assetto aereo asse Y
	public float deltaXX						= 0f; // Variazione complessiva dell'assetto
	public float deltaYY						= 0f;
	/// <summary>
	/// Gust sums scaled by how strongly the wind lines up with the aircraft's right axis. They are
	/// forced to 0 whenever the aircraft is not in INVOLO.
	/// </summary>
	public float effettoRafficaX				= 0f;
	public float effettoRafficaY				= 0f;

	/// <summary>
	/// wind is the configured wind. windTo is that wind, cut to a tenth at 10 altitude or below.
	/// windCurrent eases toward windTo and is added to the position directly in flight, outside the
	/// Rigidbody.
	/// </summary>
	public Vector3 wind							= Vector3.zero;
	public Vector3 windTo						= Vector3.zero;
	public Vector3 windCurrent					= Vector3.zero;

	public float baseTurbinePitch				= 0.8f;
	/// <summary>
	/// Indexed by Master.CameraView, so the array needs an entry for every camera view index in use
	/// (three here).
	/// </summary>
	public float[] baseTurbinePitchForView		= new float[3]{0.85f, 0.25f, 0.1f};

	/// <summary>
	/// Refreshed from goEngineManager on every playing step and cut by 20% in icing without
	/// anti-ice. The flight and ground physics read it, and RecordReplayFrame stores its
	/// powerFactor.
	/// </summary>
	public EnginesManager.EnginePowerResult powerResult = new EnginesManager.EnginePowerResult();

	/// <summary>
	/// Height above the aircraft where the downward terrain ray starts, so terrain that is slightly
	/// above the pivot is still hit.
	/// </summary>
	public float RayCastHeight					= 2f;

	/// <summary>
	/// Set when the broken-rudder effects have been started, so the repair branch undoes them only
	/// once.
	/// </summary>
	private bool _RudderBroke					= false;

	/// <summary>
	/// Current random control noise added to the roll and pitch axes. It eases toward
	/// targetRumoreH/V, which do a bounded random walk only while stabilization is off or damaged.
	/// </summary>
	protected float rumoreH						= 0f;
	protected float rumoreV						= 0f;

	protected float targetRumoreH				= 0f;
	protected float targetRumoreV				= 0f;

	/// <summary>
	/// Smoothed microburst sink rate. Only positive values push the aircraft down.
	/// </summary>
	private float currentWeatherEffect			= 0f;

	/// <summary>
	/// SmoothDamp velocity state for Accel. It has to persist between steps for the damping to
	/// work.
	/// </summary>
	protected Vector3 accelChangeVel			= Vector3.zero;

	// Turn Damage
	protected float turnDamageFactor			= 0.15f;

	// Wheel Damage
	private bool Wheel_Damaged					= false;

	// MICROBURST STALLS
	public float MicroBurstForce				= 500000f;
	
	// Replay
	protected float localDeltaTime				= 0.0f;
	/// <summary>
	/// Real time of the previous replay frame. It is unaffected by Time.timeScale, so replay
	/// velocity stays consistent while time is scaled.
	/// </summary>
	private float lastTime						= 0.0f;
	
	// Stallo
	private int versoDelloStallo				= 1;

	/// <summary>
	/// Unity creates this component itself; setup lives in Start.
	/// </summary>
	public Aircraft() : base()
	{
		
	}

	/// <summary>
	/// Reseeds the tilt filter from the current orientation and drops its weight to 0.001.
	/// LowPassFilterq then raises the weight by at most 0.1 per second, so tilt control blends in
	/// over about a second instead of snapping the aircraft to the tilt target.
	/// </summary>
	public void SmoothIn()
	{
		LowPassFilterFactor = 0.001f;
		lowPassValueq = Quaternion.Euler(transform.eulerAngles);
		TempRot.y = transform.eulerAngles.y;
	}

	protected override void Start ()
	{
		// Base setup runs before this class reads Stato, Velocita, RigidBody and the burn objects.
		base.Start();

		// Only the tilt path reads lowPassValueq and TempRot, so they are seeded only when
		// keyboard input is off.
		if(!Master.InputKeyboard)
		{
			lowPassValueq = Quaternion.Euler(transform.eulerAngles);
			TempRot.y = transform.eulerAngles.y;
		}

		// Starting airborne gives the body an initial velocity of Velocita along the nose, so it
		// does not begin from rest and drop.
		if (Stato == eAereoState.INVOLO)
			RigidBody.velocity = (this.transform.forward * this.Velocita);

		// For this model each side's flame has two children, found by name, that are scaled
		// separately in FixedUpdate and SetReplayFrame.
		if (Master.Aircraft.Equals("RU145"))
		{
			if (this.goBurnDx != null)
			{
				this.goBurnDx1 = this.goBurnDx.transform.Find("BurnDx1").gameObject;
				this.goBurnDx2 = this.goBurnDx.transform.Find("BurnDx2").gameObject;
			}

			if (this.goBurnSx != null)
			{
				this.goBurnSx1 = this.goBurnSx.transform.Find("BurnSx1").gameObject;
				this.goBurnSx2 = this.goBurnSx.transform.Find("BurnSx2").gameObject;
			}
		}
	}

	// Modifica il passa basso usato per il controllo dell'analogico virtuale
	private Vector3 LowPassFilter(Vector3 newSample)
	{
		// The weight itself eases toward the target, then the sample is blended in by
		// weight·dt·40. Example: weight 0.1 and dt 0.02 gives a blend of 0.08 per call.
		LowPassFilterFactor = Mathf.Lerp(LowPassFilterFactor, LowPassFilterFactorTarget, Time.deltaTime);
		lowPassValue = Vector3.Lerp(lowPassValue, newSample, LowPassFilterFactor * Time.deltaTime * 40f);

		return lowPassValue;
	}

	/// <summary>
	/// Moves the weight toward clamp(target·4, 0.01, 0.1) by at most dt/10 per call. It then slerps
	/// the stored orientation toward the sample by weight·SpeedFactorH·dt·15. Example: weight 0.1,
	/// SpeedFactorH 1 and dt 0.02 gives 0.03 of the remaining rotation per step. The result is kept
	/// in lowPassValueq for the next call.
	/// </summary>
	protected Quaternion LowPassFilterq(Quaternion newSample)
	{
		LowPassFilterFactor = Mathf.MoveTowards(LowPassFilterFactor, Mathf.Clamp(LowPassFilterFactorTarget*4f, 0.01f, 0.1f), Time.deltaTime / 10f);

		float deltaX = Mathf.Min(10f, lowPassValueq.eulerAngles.x - newSample.eulerAngles.x);
		float deltaZ = Mathf.Min(10f, lowPassValueq.eulerAngles.z - newSample.eulerAngles.z);
		deltaX = Mathf.Max(-10f, deltaX);
		deltaZ = Mathf.Max(-10f, deltaZ);

		lowPassValueq = Quaternion.Slerp(lowPassValueq, newSample, LowPassFilterFactor * SpeedFactorH * Time.deltaTime * 15f);

		return lowPassValueq;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// Editor-only line from the aircraft along windCurrent, scaled ×20 so that weak wind is
		// still visible.
		Gizmos.DrawLine(transform.position, transform.position + windCurrent * 20f);
	}

	/// <summary>
	/// Each physics step runs in this order. During INTRO it returns at once. When playing with
	/// controls enabled, it builds the control axes and sets the tail. Outside play it handles
	/// crash and idle effects; in play it runs damage, engine, gust, audio, altitude and flame
	/// updates and then the per-state update. Last, for every non-intro state, it estimates
	/// Velocity and Accel from the position change.
	/// </summary>
	protected virtual void FixedUpdate()
	{
		if (Master.GameState == eGameState.INTRO)
			return;

		if(Master.GameState == eGameState.PLAYING && !ControlsDisabled)
		{
			// Calcolo gli assi del joypad
			float Xaxis, Yaxis;

			// Keyboard/joypad: the raw axes plus the current gust offset. The raw values are also
			// kept in inputHorizontal/inputVertical.
			if(Master.InputKeyboard)
			{
				inputHorizontal = Xaxis = JoypadBridge.GetAxis("Horizontal");
				inputVertical = Yaxis = JoypadBridge.GetAxis("Vertical");

				AsseH = Xaxis + deltaX;
				AsseV = Yaxis + deltaY;
			}
			else
			{
				// Tilt: roll z maps to AsseH and pitch x maps to AsseV, with pitch weakened as
				// roll grows. Example: x 30 and z 45 with no gusts give TempRot.z 45, AsseH -0.5,
				// and TempRot.x 30·(1-45/90)=15, so AsseV ≈ 0.167. The divisor 90·90 cancels the
				// ×90 applied to Xaxis.
				IphoneAccFiltered = InputManager.ActiveInputManager.PitchYaw;

				inputHorizontal = -IphoneAccFiltered.z / 90f;
				inputVertical = IphoneAccFiltered.x * (1f - Mathf.Abs(IphoneAccFiltered.z / 90f)) / 90f;

				Yaxis = IphoneAccFiltered.x * 90f;
				Xaxis = -IphoneAccFiltered.z * 90f;

				TempRot.z = -Xaxis / 90f + deltaXX;
				TempRot.x = Yaxis / 90f * (1f - Mathf.Abs(Xaxis / (90f * 90f))) + deltaYY * (1f - Mathf.Abs(Xaxis / (90f * 90f)));

				AsseH = -TempRot.z / 90f;
				AsseV = TempRot.x / 90f;
			}

			// Gust effects count only in flight and scale with the length of the aircraft's right
			// axis projected onto the wind.
			if(Stato == eAereoState.INVOLO)
			{
				// Scopro in quale direzione soffia il vento
				Vector3 localWind = Vector3.Project(this.transform.right, windCurrent);

				// Coeff varianza assi vettore vento su RIGHT
				effettoRafficaX = deltaXX * localWind.magnitude;
				effettoRafficaY = deltaYY * localWind.magnitude;

				// The heading hold switches itself off past 50° of pitch. Heading error maps to a
				// target bank of at most ±30°; an error of 15° gives -15°. Any bank difference
				// above 1° saturates the command at ±0.35, plus the gust offset.
				if(AutoPilot.hdgOn == true)
				{
					if(Mathf.Abs(Mathf.DeltaAngle(0f, transform.eulerAngles.x)) > 50f)
						AutoPilot.hdgOn = false;

					// L'aereo deve girare, eventualmente inclinandosi
					float headingError = Mathf.DeltaAngle(StateManager.ActiveStateManager.AircraftEulerAngles.y, AutoPilot.hdgTarget);

					float currentRoll = transform.eulerAngles.z;

					float angleToReach = -(Mathf.Clamp(headingError / 30f, -1, 1) * 30f);

					AsseH = -Mathf.Clamp(Mathf.DeltaAngle(currentRoll, angleToReach), -1, 1) * 0.35f + deltaX;
				}

				// The altitude hold drops out when the altitude sensor is damaged. Climbing allows
				// up to 5° of pitch, scaled by the speed margin over 1.2·StallSpeed across 50
				// units; descending always allows 5°. Example: 250 below target with full margin
				// gives a target pitch of -2.5° (nose up), and the pitch error ÷10 is clamped and
				// scaled to ±0.35.
				if(AutoPilot.altOn == true)
				{
					if(damageManager.altitudeSensor.isCurrentyDamaged)
					{
						InputManager.ActiveInputManager.setAutoPilot_ALT_On(false);
					}
					else
					{
						// L'aereo deve mantenere la quota selezionata, eventualmente impennandosi o picchiando
						float DeltaAltitude = AutoPilot.altTarget - StateManager.ActiveStateManager.Altitude;
						float currentPitch = transform.eulerAngles.x;
						float maxAngleToReach = 5f * Mathf.Clamp01((StateManager.ActiveStateManager.Speed - StallSpeed * 1.2f) / 50f);

						if(DeltaAltitude < 0)
							maxAngleToReach = 5f;

						float angleToReach = -(Mathf.Clamp(DeltaAltitude / 500f, -1f, 1f) * maxAngleToReach);

						AsseV = Mathf.Clamp(Mathf.DeltaAngle(currentPitch, angleToReach) / 10, -1, 1) * 0.35f + deltaY;
					}
				}
				else if(AutoPilot.vsOn == true)
				{
					// Vertical-speed hold runs only while altitude hold is off, and it also drops
					// out on altitude-sensor damage.
					if(damageManager.altitudeSensor.isCurrentyDamaged)
					{
						InputManager.ActiveInputManager.setAutoPilot_VS_On(false);
					}
					else
					{
						// The vertical-speed error ×0.2 saturates once the error reaches 5. The
						// sign flips because a negative AsseV raises the nose here.
						AsseV = -Mathf.Clamp((AutoPilot.vsTarget - StateManager.ActiveStateManager.VerticalSpeed) * 0.2f, -1, 1);
					}
				}
									
				// The speed hold predicts speed 30 steps ahead using DeltaSpeed and moves the
				// throttle by at most 0.05 per step over a 20-unit error band. Example: target
				// 200, speed 190, DeltaSpeed 0 gives (10/20)·0.05 = +0.025, with the throttle
				// clamped to 0..1. A damaged speed sensor switches the mode off.
				if(AutoPilot.spdOn == true)
				{
					if(damageManager.speedSensor.isCurrentyDamaged)
					{
						InputManager.ActiveInputManager.setAutoPilot_SPD_On(false);
					}
					else
					{
						// L'aereo deve mantenere la velocita selezionata, agendo sulla potenza
						float increase = Mathf.Clamp((AutoPilot.spdTarget - (StateManager.ActiveStateManager.Speed + StateManager.ActiveStateManager.DeltaSpeed * 30f)) / 20f, -1f, 1f) * 0.05f;
						InputManager.ActiveInputManager.Potenza = Mathf.Clamp(InputManager.ActiveInputManager.Potenza + increase, 0f, 1f);
					}
				}
			}
			else
			{
				// Outside flight, gust effects are zeroed and every autopilot mode is switched off
				// through the input manager.
				effettoRafficaX = 0f;
				effettoRafficaY = 0f;
				InputManager.ActiveInputManager.setAutoPilot_ALT_On(false);
				InputManager.ActiveInputManager.setAutoPilot_HDG_On(false);
				InputManager.ActiveInputManager.setAutoPilot_SPD_On(false);
				InputManager.ActiveInputManager.setAutoPilot_VS_On(false);
			}

			// Dao assetto alettoni a causa del danno
			if(damageManager.turn.isCurrentyDamaged)
			{
				// Only positive (one-way) roll input is cut to 15%, so turn damage weakens one
				// direction only.
				if(AsseH > 0.0f)
					AsseH *= turnDamageFactor;
			}

			// Danno alle superfici di controllo
			if(damageManager.control.isCurrentyDamaged)
			{
				// Control damage cuts both axes to 10%. Later in the step the same flag is
				// rewritten from engine and APU state.
				AsseH *= 0.1f;
				AsseV *= 0.1f;
			}

			// Aggiorno le superfici di controllo
			SetTail();
		}

		// Outside play only crash splash effects and a hover hold run; all flight physics are
		// skipped.
		if(Master.GameState != eGameState.PLAYING)
		{
			// Aereo esploso o gioco non in play
			switch(Stato)
			{
				// Aereo esploso
				case eAereoState.ESPLOSO:

					// The splash starts when the wreck moves faster than 2 at or below y 0. While
					// it is emitting it follows the wreck at the water line, and it stops once the
					// wreck slows below 2 or rises above 0.
					if(!goSplash.GetComponent<ParticleEmitter>().emit)
					{
						// Velocita sufficiente + particelle spente = aereo finito in mare
						if(Velocity.magnitude > 2f)
							if(transform.position.y <= 0)
							{
								goSplash.transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
								goSplash.GetComponent<ParticleEmitter>().emit = true;
							}
					}
					else
					{
						goSplash.transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

						// Esaurita vamporosita velocita o emersione particelle
						if(Velocity.magnitude < 2f || transform.position.y > 0)
							goSplash.GetComponent<ParticleEmitter>().emit = false;
					}

					break;

				default:

					// In other non-playing states, velocity is zeroed (unless kinematic) and a
					// 9.81 upward acceleration offsets standard gravity so the aircraft hangs in
					// place.
					if(!RigidBody.isKinematic)
						RigidBody.velocity = Vector3.zero;

					// Applico una forza verso l'alto
					RigidBody.AddForce(0f, 9.81f, 0f, ForceMode.Acceleration);

					break;
			}
		}
		else
		{
			// Reversers that may no longer be used fade toward 0 at a rate of Time.deltaTime.
			if(inversori > 0f)
				if(!canUseInversor())
					inversori = Mathf.Lerp(inversori, 0f, Time.deltaTime);

			// Danno rudder, aereo forzato in tale direzione a causa degli effetti fisici
			if(damageManager.rudder.isCurrentyDamaged)
			{
				// Break effects fire once, only after 5 s of level time; the rendered flag blocks
				// repeats. The mesh is deflected 5° in x and 10° in z per unit of damageAmount.
				// Afterwards RudderValue, also copied into the input manager, eases toward
				// damageAmount times a random 1..1+2·Velocita/MaxLandingSpeed. At MaxLandingSpeed
				// that range is 1..3.
				if(!damageManager.rudder.rendered && Level.ActiveLevel.LevelTime > 5f)
				{
					Debug.Log("Esplosione Rudder!");

					if(goRudder.GetComponent<ParticleSystem>())
						goRudder.GetComponent<ParticleSystem>().Play();

					if(goRudder.GetComponent<AudioSource>())
						goRudder.GetComponent<AudioSource>().Play();

					goRudder.transform.localEulerAngles = Vector3.right * damageManager.rudder.damageAmount * 5f + Vector3.forward * damageManager.rudder.damageAmount * 10f;

					damageManager.rudder.rendered = true;

					_RudderBroke = true;
				}

				// Il rudder si comporta in maniera differente a seconda della velocita
				if(damageManager.rudder.rendered)
					InputManager.ActiveInputManager.RudderValue =
						this.RudderValue =	Mathf.Lerp(RudderValue, damageManager.rudder.damageAmount * UnityEngine.Random.Range(1f, 1f + (Velocita / this.MaxLandingSpeed) * 2), Time.deltaTime * 2f);
			}
			else
			{
				// Repair undoes the break effects only once, using _RudderBroke as the marker.
				if(_RudderBroke)
				{
					Debug.Log("Riparazione Rudder!");

					if(goRudder.GetComponent<ParticleSystem>())
						goRudder.GetComponent<ParticleSystem>().Stop();

					if(goRudder.GetComponent<AudioSource>())
						goRudder.GetComponent<AudioSource>().Stop();

					goRudder.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

					damageManager.rudder.rendered = false;

					_RudderBroke = false;
				}
			}

			SetAirbrake();
			RenderInversor();

			// Controllo velocita movimento carrello
			if(LandingGearState == eGearState.TODOWN || LandingGearState == eGearState.TOUP)
			{
				// A gear transition finishes when its timer drops below zero; GearDown or GearUp
				// then completes the state.
				timeGearLeft -= Time.deltaTime;

				if(timeGearLeft < 0f)
				{
					if(LandingGearState == eGearState.TODOWN)
						GearDown();

					if(LandingGearState == eGearState.TOUP)
						GearUp();
				}
			}

			// Engine power is refreshed every step. In icing without anti-ice, total and per-side
			// power are cut by 20% before anything else uses them.
			powerResult = goEngineManager.getPowerFactor();

			// IceCondition percentuale minore perche influenza molto l'engine damage
			if(damageManager.IceCondition && !AntiIceOn)
			{
				powerResult.powerFactor *= 0.8f;
				powerResult.powerLeft *= 0.8f;
				powerResult.powerRight *= 0.8f;
			}

			// Captured after the ice cut; only values above 0.9 trigger the flame animation
			// further down.
			float workingPercentage = powerResult.powerFactor;

			// Fuel burn uses the reduced power. The control-damage flag is then overwritten on
			// every step: true only while no engine works and the APU is off, so it clears itself
			// when either returns.
			fuelManager.Consume(powerResult);
			fuelManager.FuelMove(FuelMoveValue);

			// Se APU piu entrambi gli engineout abbiamo un problema :)
			damageManager.control.isCurrentyDamaged = (powerResult.numberOfEnginesWorking == 0 && !ApuOn);

			// When a gust expires, a new one lasts a random 0..rafficaDuration and pushes each
			// axis by ±rafficaStrength (±0.03 by default).
			if(raffica > 0f)
				raffica -= Time.deltaTime;
			else
			{
				// Scegliamo una direzione random per la raffica
				raffica = UnityEngine.Random.Range(0f, 1f) * rafficaDuration;
				deltaX = UnityEngine.Random.Range(-1f, 1f) * rafficaStrength;
				deltaY = UnityEngine.Random.Range(-1f, 1f) * rafficaStrength;
			}

			// Between resets each step adds the current gust to the sums. With 0.02 s steps, a 5 s
			// window is 250 additions, so with strength 0.03 the sum can reach ±7.5 before it is
			// cleared.
			if(resetTime <= 0f)
			{
				// Durante questo tempo noi ci impegnamo a correggere la rotta
				resetTime = 5f;
				deltaXX = 0f;
				deltaYY = 0f;
			}
			else
			{
				resetTime -= Time.deltaTime;

				deltaXX += deltaX;
				deltaYY += deltaY;
			}

			// Audio Engine Noise
			float enginePitch = baseTurbinePitchForView[Master.CameraView] + (baseTurbinePitch * powerResult.noiseData.pitch);

			// Se gli inversori di spinta sono attivi pulsa
			if(inversori > 0f)
				enginePitch *= 1f + inversori * 0.25f;
 
			// Pitch is the camera-view base plus baseTurbinePitch times the engine pitch, raised
			// by up to 25% with full reversers. The pitch, volume and ±25·pan side offset are
			// written only when they change.
			if(goAudioTurbina.GetComponent<AudioSource>().pitch != enginePitch)
				goAudioTurbina.GetComponent<AudioSource>().pitch = enginePitch;

			if(goAudioTurbina.GetComponent<AudioSource>().volume != powerResult.noiseData.volume)
				goAudioTurbina.GetComponent<AudioSource>().volume = powerResult.noiseData.volume;

			if(goAudioTurbina.transform.localPosition.x != powerResult.noiseData.pan * 25f)
				goAudioTurbina.transform.localPosition = Vector3.right * powerResult.noiseData.pan * 25f;

			// Turbine audio plays while volume is above 0 and the aircraft has not exploded, and
			// it stops at a volume of exactly 0.
			if(!goAudioTurbina.GetComponent<AudioSource>().isPlaying &&
			   powerResult.noiseData.volume > 0f &&
			   Stato != eAereoState.ESPLOSO)
				goAudioTurbina.GetComponent<AudioSource>().Play();

			if(powerResult.noiseData.volume == 0f && goAudioTurbina.GetComponent<AudioSource>().isPlaying)
				goAudioTurbina.GetComponent<AudioSource>().Stop();

			// Gestione della posizione rispetto al terreno
			if(altitudeTimeLeft <= 0)
			{
				// Altitude is refreshed every AltitudeUpdateInterval. It starts as the world y and
				// is replaced by the height above the ray hit; hit points below 0 count as 0. A
				// hit on layer 4 sets isOverSea.
				altitudeTimeLeft = AltitudeUpdateInterval;

				// Altitudine barometrica
				Altitude = this.transform.position.y;

				// From above, shot a ray down to find terrain
				Ray r = new Ray (transform.position + Vector3.up * RayCastHeight, Vector3.down);
				RaycastHit hit;

				// The ray tests only layers 4 and 15, up to 15000 units down.
				int mask = (1 << 4) | (1 << 15);

				if (Physics.Raycast(r, out hit, 15000, mask))
				{
					this.isOverSea = hit.collider.gameObject.layer == 4;
					Altitude = transform.position.y - Mathf.Max(0f, hit.point.y);			
				}
			}
			else
			{
				altitudeTimeLeft -= Time.deltaTime;
			}

			// Above 90% power each flame gets a random scale within ±m_goBurnScaleDelta of its
			// base and a random yaw step, so it flickers on every physics step.
			if (workingPercentage > 0.9f)
			{
				// Dimensioni casuali ma nel range per la fiamma
				float burnScaleX = UnityEngine.Random.Range(m_goBurnScaleOnX - m_goBurnScaleDelta, m_goBurnScaleOnX + m_goBurnScaleDelta);
				float burnScaleZ = UnityEngine.Random.Range(m_goBurnScaleOnZ - m_goBurnScaleDelta, m_goBurnScaleOnZ + m_goBurnScaleDelta);
				float burnScaleY = UnityEngine.Random.Range(m_goBurnScaleOnY - m_goBurnScaleDelta, m_goBurnScaleOnY + m_goBurnScaleDelta);

				if(this.goBurnDx != null)
				{
					if (Master.Aircraft.Equals("RU145"))
					{
						if (this.goBurnDx1 != null)
						{
							this.goBurnDx1.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
							this.goBurnDx1.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
						}

						if (this.goBurnDx2 != null)
						{
							this.goBurnDx2.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
							this.goBurnDx2.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
						}
					}
					else
					{
						this.goBurnDx.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
						this.goBurnDx.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
					}
				}

				if(this.goBurnSx != null)
				{
					if (Master.Aircraft.Equals("RU145"))
					{
						if (this.goBurnSx1 != null)
						{
							this.goBurnSx1.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
							this.goBurnSx1.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
						}

						if (this.goBurnSx2 != null)
						{
							this.goBurnSx2.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
							this.goBurnSx2.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
						}
					}
					else
					{
						this.goBurnSx.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
						this.goBurnSx.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
					}
				}
			}

			// Aereo in volo
			switch(Stato)
			{
				// Per-state update. The ground, base and hangar states share UpdateTerra; they and
				// INMARE overwrite the raycast altitude with 2.
				case eAereoState.INVOLO:

					UpdateVolo();
					break;

				case eAereoState.DECOLLO:

					UpdateDecollo();
					break;

				case eAereoState.ATTERRAGGIO:

					UpdateAtterraggio();
					break;

				case eAereoState.AMMARAGGIO:

					UpdateAmmaraggio();
					break;

				case eAereoState.ATERRA:

				case eAereoState.ATTERRATOBASE:

				case eAereoState.ATTERRATOHANGAR:

					Altitude = 2;
					UpdateTerra();
					break;

				case eAereoState.INMARE:

					Altitude = 2;
					UpdateMare();
					break;
			}
		}

		// Velocity comes from the position change rather than from the Rigidbody, so it includes
		// wind and microburst moves. Accel is smoothed with a smooth time of ten steps and a 400
		// rate cap. lastPosition must be updated afterwards for the next step's difference.
		var lastVelocity = Velocity;

		Velocity = (transform.position - lastPosition) / Time.deltaTime;
		Accel = (Vector3.SmoothDamp(Accel, (Velocity - lastVelocity) / Time.deltaTime, ref accelChangeVel, Time.deltaTime * 10, 400f));

		lastPosition = this.transform.position;
	}

	/// <summary>
	/// Updating lastPosition too keeps the next step from turning the teleport distance into a huge
	/// Velocity.
	/// </summary>
	public void SetPosition(Vector3 Position)
	{
		this.transform.position = Position;
		this.lastPosition = Position;
	}

	public void SetPosition(float Latitude, float Longitude, float Altitude)
	{
		// Latitude and longitude go through the world manager for x and z; the altitude is used
		// directly as y.
		Vector3 worldPosition = RW_WorldManager.instance.WorldPositionFromCoords(Latitude, Longitude);

		this.SetPosition(new Vector3(worldPosition.x, Altitude, worldPosition.z));
	}

	/// <summary>
	/// Resets the start eulerAngles for smoothing correction
	/// </summary>
	public void ResetStartEulerAngles()
	{
		// Same reseed as SmoothIn, but it keeps the current filter weight.
		this.lowPassValueq = Quaternion.Euler(this.transform.eulerAngles);
		this.TempRot.y = this.transform.eulerAngles.y;
	}

	// Aereo in fase di decollo
	protected virtual void UpdateDecollo()
	{
		// Stacco l'aereo dalla rampa e gli do' vita
		this.transform.parent = null;

		// After unparenting, the body is put to sleep and woken, and its velocity is restored
		// around that so it is not lost. UpdateTerra also calls this when wheel contacts stop.
		Velocity = RigidBody.velocity;
		RigidBody.Sleep();
		RigidBody.WakeUp();
		RigidBody.velocity = Velocity;

		// Flight angular drag
		RigidBody.angularDrag = 3f;

		// Switches to flight with 3 angular drag, then reseeds the tilt filter at weight 0.001 so
		// control resumes smoothly.
		Stato = eAereoState.INVOLO;

		// Nuovi valori filtro passa basso x input joypad
		LowPassFilterFactor = 0.001f;
		lowPassValueq = Quaternion.Euler(this.transform.eulerAngles);
		TempRot.y = this.transform.eulerAngles.y;
	}

	public bool isNearToStall () {
		// True within 15% above stall speed, using a stall speed 20% lower in icing without
		// anti-ice, and only above 20 altitude. Example: StallSpeed 60 gives a limit of 69, or
		// 55.2 when iced.
		return this.Velocita < 1.15f * this.StallSpeed * (this.damageManager.IceCondition && !this.antiIceOn ? 0.8f : 1f) && this.Altitude > 20;
	}


	// Aereo in volo
	protected virtual void UpdateVolo()
	{
		// Flight update order: fuel dumping, then the filter target, then rotation from input,
		// then trails and drag coefficient, then either normal flight (lift, drag, thrust, wind,
		// microburst, stall entry and recovery) or stall physics. The filter target is 0 below
		// stall speed; otherwise it is 0.1 times an eased fraction of speed between StallSpeed and
		// StableFlight, clamped to 0.0025..0.1.
		fuelManager.Defuel(DefuelLeft, DefuelRight);

		// Nuovi valori filtro passa basso x input joypad
		if(Velocita < StallSpeed)
			LowPassFilterFactorTarget = 0f;
		else
			LowPassFilterFactorTarget = Mathf.Clamp(Easing.EaseIn((Velocita - StallSpeed) / (StableFlight - StallSpeed), EasingType.Quadratic) * 0.1f, 0.0025f, 0.1f);

		// The bank-induced yaw computed next is sin(2·roll)·-0.6: 0 with wings level, -0.6 at 45°
		// of roll, and back to 0 at 90°.
		float coefficienteAerodinamico = CoefficienteAerodinamica;

		// Effetto dell'inclinazione sullo yaw
		float airplaneYaw = (Mathf.Sin(transform.eulerAngles.z * Mathf.Deg2Rad * 2f) * -0.6f);

		// Without working stabilization the noise targets random-walk by ±0.1 per step within
		// ±0.3, and power imbalance turns into yaw three times as strongly (0.075 instead of
		// 0.025).
		float rumoreDimension = 0.025f;
		if(AsmOn == false || damageManager.asm.isCurrentyDamaged)
		{
			 // Bassa stabilizzazione
			rumoreDimension = 0.075f;
			targetRumoreH = Mathf.Clamp(targetRumoreH + UnityEngine.Random.Range(-0.1f, 0.1f), -0.3f, 0.3f);
			targetRumoreV = Mathf.Clamp(targetRumoreV + UnityEngine.Random.Range(-0.1f, 0.1f), -0.3f, 0.3f);
		}
		else
		{
			// Alta Stabilizzazione
			targetRumoreH = 0f;
			targetRumoreV = 0f;
		}

		// The noise eases toward its targets at 0.5·dt per step, so it drifts slowly rather than
		// jittering.
		rumoreH = Mathf.Lerp(rumoreH, targetRumoreH, Time.deltaTime * 0.5f);
		rumoreV = Mathf.Lerp(rumoreV, targetRumoreV, Time.deltaTime * 0.5f);

		// Effetto dell'imbalance di potenza sullo yaw :)
		float YawFromPower = -(powerResult.powerBalance * rumoreDimension);
		float newCoefficenteAereodinamico;


		if(Master.GameState == eGameState.PLAYING && !ControlsDisabled)
		{
			// F1 sensibilita' base + Tramonto lineare sull'avvicinarsi alla StallSpeed
			float sensitivity = SensibilitaBase * (1f - SensibilitaProporzionaleVelocita) + LowPassFilterFactorTarget * (SensibilitaBase * SensibilitaProporzionaleVelocita) * (0.6f + Master.Sensitivity * 0.4f);

			// Direct path for keyboard, simulation mode or autopilot control. Sensitivity mixes a
			// fixed share of SensibilitaBase with a share scaled by the filter target and the user
			// setting. Example: base 1, proportional share 0.5, target 0.1, setting 1 gives 0.55.
			// Rates per unit input are 200°/s roll, 100°/s pitch, 20°/s rudder and 30°/s bank yaw
			// about world up. They are composed left of the current rotation, so each acts on the
			// current axes.
			if(Master.InputKeyboard || Master.SimulationMode || AutoPilot.hasControl)
			{
				Quaternion roll = Quaternion.AngleAxis(Time.deltaTime * 200f * -(AsseH + rumoreH + YawFromPower) * sensitivity * SpeedFactorH, transform.forward);
				Quaternion bankYaw = Quaternion.AngleAxis(Time.deltaTime * 30 * airplaneYaw * sensitivity, Vector3.up);
				Quaternion rudderYaw = Quaternion.AngleAxis(Time.deltaTime * 20 * RudderValue * RudderSensitivity, transform.up);
				Quaternion pitch = Quaternion.AngleAxis(Time.deltaTime * 100 * (AsseV + rumoreV) * sensitivity * SpeedFactorV, transform.right);
			
				transform.rotation = roll * pitch * rudderYaw * bankYaw * transform.rotation;
			}
			else
			{
				// Iphone control
				IphoneAccFiltered = InputManager.ActiveInputManager.PitchYaw;

				// Tilt path: the targets are tilt plus the gust sums, with pitch weakened by roll.
				// Heading integrates bank yaw plus doubled rudder, with a pitch·roll term whose
				// sign follows the sign of airplaneYaw.
				TempRot.z = IphoneAccFiltered.z + deltaXX;
				TempRot.x = (IphoneAccFiltered.x + deltaYY) * (1f - Mathf.Abs(IphoneAccFiltered.z / 90f));

				if(airplaneYaw > 0f)
					TempRot.y += ((airplaneYaw + RudderValue * RudderSensitivity * 2f) * sensitivity * 30f * Time.deltaTime) - (IphoneAccFiltered.x * Mathf.Abs(IphoneAccFiltered.z / 90f) * Time.deltaTime / 5f);
				else
					TempRot.y += ((airplaneYaw + RudderValue * RudderSensitivity * 2f) * sensitivity * 30f * Time.deltaTime) + (IphoneAccFiltered.x * Mathf.Abs(IphoneAccFiltered.z / 90f) * Time.deltaTime / 5f);

				// Only pitch and roll go through the filter; heading is then taken from TempRot.y
				// without smoothing. Writing AsseH/AsseV back keeps the trails and tail surfaces
				// in step with the tilt.
				Quaternion target = Quaternion.Euler(TempRot);

				transform.eulerAngles = LowPassFilterq(target).eulerAngles;

				transform.eulerAngles = new Vector3(transform.eulerAngles.x, TempRot.y, transform.eulerAngles.z);

				AsseV = TempRot.x / 90f;
				AsseH = -TempRot.z / 90f;
			}
		}

		// Scie di condensazione
		if(Mathf.Abs(AsseV) > 0.6 || Mathf.Abs(AsseH) > 0.6)
		{
			// Wing trails show while either axis exceeds 0.6 in magnitude.
			this.wingDxTrailRenderer.enabled = true;
			this.wingSxTrailRenderer.enabled = true;
		}
		else
		{
			this.wingDxTrailRenderer.enabled = false;
			this.wingSxTrailRenderer.enabled = false;
		}

		// Resistenza in funzione dell'inclinazione
		float levelFactor = Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * Mathf.Cos(transform.eulerAngles.z * Mathf.Deg2Rad);

		// Coefficiente aerodinamico del freno per fase volo
		float coefficienteAerodinamicoFreni = CoefficienteAerodinamicoFreni;

		// A bassa velocita il freno aerodinamico e' dimezzato
		if(Velocita < StallSpeed * 1.2f)
			coefficienteAerodinamicoFreni = CoefficienteAerodinamicoFreni * 0.5f;

		// The drag coefficient is the base plus a quarter of the brake coefficient per unit of
		// reverser, plus the airbrake term. The airbrake term is halved below 1.2·StallSpeed.
		// These extras are scaled by 1 minus a quarter of each tank's ratio, so two full tanks
		// halve them. Lowered gear adds its own coefficient.
		newCoefficenteAereodinamico = coefficienteAerodinamico + ((this.CoefficienteAerodinamicoFreni * this.inversori * (1f / 4f)) + (coefficienteAerodinamicoFreni * AirBrake)) * (1f - fuelManager.getTankRatio(FuelManager.TankPosition.Left) * 0.25f - fuelManager.getTankRatio(FuelManager.TankPosition.Right) * 0.25f);

		// Carello aggiunge resistenza
		if(this.LandingGearState == eGearState.DOWN)
			newCoefficenteAereodinamico += this.CoefficienteAerodinamicaCarrello;

		if(!Stallo)
		{
			// In normal flight, drag eases toward 0 and angular drag toward 1. Lift ramps from 0
			// at StallSpeed up to full at StallSpeed·(1+factor). Example: stall 60, factor 0.5,
			// speed 75 gives half, further scaled by 1 - levelFactor·influence (levelFactor is cos
			// pitch·cos roll). Drag is v²·coef·0.2 plus 10000/|v|: at v 100 and coef 1 that is
			// 2000+100.
			RigidBody.drag = Mathf.Lerp(RigidBody.drag, 0f, Time.deltaTime);
			RigidBody.angularDrag = Mathf.Lerp(RigidBody.angularDrag, 1f, Time.deltaTime);

			// PORTANZA: in funzione della velocita e dell'assetto orizzontale
			if(Velocita < StallSpeed * (1f + FattorePortanzaProporzionale))
				Portanza = ((BasePortanzaVolo + CoefficientePortanzaFlap) * ((Velocita - StallSpeed) / (StallSpeed * FattorePortanzaProporzionale)) * (1f - levelFactor * InfluenzaAngoloNellaPortanzaVolo));
			else
				Portanza = (BasePortanzaVolo + CoefficientePortanzaFlap);

			// Influenza della frenata sulla perdita portanza
			Portanza -= PerditaPortanzaFreni * AirBrake;

			// RESISTENZA: approssimata con due linee guida
			if(Velocita > 0.1f)
				Resistenza = (((Velocita * Velocita) * newCoefficenteAereodinamico * 0.2f)) + 10000f / Mathf.Abs(Velocita);
			else
				Resistenza = 0f;
			
			// Efficienza del motore in funzione dell'altitudine rispetto alla AltTang
			float engineEfficency = 0f;
			// Engine efficiency rises from 0.8 at zero altitude to 1 at AltTang. Above AltTang it
			// falls linearly, losing all power 2000 units higher when AltTang is below 6000, or
			// 6000 units higher otherwise. Example: AltTang 5000 at altitude 6000 gives 0.5.
			if(Altitude < AltTang)
				engineEfficency = this.powerResult.powerFactor * (0.8f + 0.2f*(Altitude / AltTang));
			else if (AltTang < 6000f)
				engineEfficency = this.powerResult.powerFactor * (1 - ((Altitude - AltTang) / 2000f));
			else
				engineEfficency = this.powerResult.powerFactor * (1 - ((Altitude - AltTang) / 6000f));

			// For goModel "R71" with engines near off above 149 speed, only drag acts, scaled by
			// m_FattoreRallentamento; otherwise thrust minus drag, divided by mass.
			if(this.goModel.name == "R71" && engineEfficency <= 0.001f && this.Velocita > 149f)
				Accelerazione = -(Resistenza / RigidBody.mass) * m_FattoreRallentamento;
			else
				Accelerazione = (MaxPower * engineEfficency - Resistenza) / RigidBody.mass;

			// Trazione dovuta all'assetto dell'aereo lungo l'asse z (Front)
			var sinPitch = Mathf.Sin(transform.eulerAngles.x * Mathf.Deg2Rad);
			// The projection length equals |sin pitch|, so gravity adds |sin p|·sin p·9.81 along
			// the nose. Diving at 30° adds 0.25·9.81 ≈ 2.45; climbing subtracts it.
			var noseDownComponent = Vector3.Project(Vector3.down.normalized, transform.forward.normalized).magnitude;
			Accelerazione += noseDownComponent * sinPitch * (9.81f);

			// Se l'aereo si trova ad una certa altezza subisce maggiormente l'effetto del vettore vento
			if(Altitude > 10f)
				windTo = wind;
			else
				windTo = wind / 10f;

			// Calcolo l'effetto del vettore vento
			windCurrent = Vector3.Lerp(windCurrent, windTo, Time.deltaTime);

			// With the rudder deflected, the aircraft also drifts along the right axis projected
			// onto the wind, scaled by 1.05·|windTo|·RudderValue. Like the plain wind, this moves
			// the transform directly.
			if(RudderValue != 0f)
			{
				// Scopro in quale direzione soffia il vento
				Vector3 localWind = Vector3.Project(transform.right, windCurrent);

				transform.position += (windCurrent + localWind * (1.05f * windTo.magnitude) * RudderValue) * Time.deltaTime;
			}
			else
			{
				transform.position += windCurrent * Time.deltaTime;
			}

			// Applicazione forza Z
			RigidBody.AddRelativeForce(0, 0, Accelerazione, ForceMode.Acceleration);
			
			// Allineamento della velocita alla direzione dell'aereo
			RigidBody.velocity = Vector3.Lerp(RigidBody.velocity, transform.forward * RigidBody.velocity.magnitude, (LowPassFilterFactorTarget * FattoreInerzialeVelocita));
			
			// MICROBURST :)
			float localWeatherEffect = 0f;
			
			// Microburst, only while weather risk is positive and below the cloud base. Each step
			// has a chance equal to the risk: a hit gives a sink of risk·force·random·dt, and a
			// miss gives force·random(-0.4..0.3)·dt. Example: risk 0.2 at dt 0.02 gives at most
			// 2000 on a hit.
			if(this.weatherManager.targetRisk > 0f)
			{
				if(transform.position.y < Master.currentPlayBox.weather.CloudsBase)
				{
					if(UnityEngine.Random.Range(0, 1000) < this.weatherManager.targetRisk * 1000f)
					{
						localWeatherEffect = this.MicroBurstForce * this.weatherManager.targetRisk * UnityEngine.Random.Range(0f, 1f) * Time.deltaTime;
						currentWeatherEffect = Mathf.Lerp(currentWeatherEffect, localWeatherEffect, 0.05f);
						
					} else
					{
						localWeatherEffect = this.MicroBurstForce * UnityEngine.Random.Range(-0.4f, 0.3f) * Time.deltaTime;
					}
				}
			}
			
			// The effect then eases by dt toward the local value; only a positive result lowers
			// the position.
			currentWeatherEffect = Mathf.Lerp(currentWeatherEffect, localWeatherEffect, Time.deltaTime);
			if(currentWeatherEffect > 0f)
				transform.position += Vector3.down * currentWeatherEffect * Time.deltaTime;

			// Senza spinta la portanza non e' negativa
			if(engineEfficency == 0f)
				Portanza = Mathf.Max(Portanza, 0f);

			// Applico la portanza (forza y)
			RigidBody.AddForce(0f, Portanza, 0f, ForceMode.Acceleration);

			// "Resistance Of The Air Is Futile"
			Velocita = Vector3.Project(RigidBody.velocity - windCurrent, transform.forward).magnitude;


			// Stallo: sotto la velocita minima di volo o sotto i 20 nodi


			if(Velocita < StallSpeed * ((damageManager.IceCondition && !antiIceOn) ? 0.8f : 1f) && Altitude > 20)
			{
				// Effetto di un rallentamento maggiore e induzione forza di gravita per effetto dello stallo
				RigidBody.drag = 0.05f;
				// A stall starts below stall speed (20% lower if iced without anti-ice) above 20
				// altitude, or below 20 speed at any altitude. Speed here is airspeed along the
				// nose with wind removed. Entry resets stalloTime and picks a spin direction at
				// 50/50.
				stalloTime = 0f;
				Stallo = true;

				// Verso dello stallo
				versoDelloStallo = 1;

				if(UnityEngine.Random.Range(0, 1000) < 500)
					versoDelloStallo = -1;
			}
			else if(Velocita < 20f)
			{
				// Se la velocita e' sotto ai venti nodi va in stallo
				RigidBody.drag = 0.05f;
				// Low-speed stall path; same reset and random spin direction as the stall-speed
				// path.
				stalloTime = 0f;
				Stallo = true;

				// Verso dello stallo
				versoDelloStallo = 1;

				if(UnityEngine.Random.Range(0, 1000) < 500)
					versoDelloStallo = -1;
			}

			// Uscita graduale dallo stallo
			if(stalloTime > 0f)
			{
				// Recovery runs while stalloTime is still positive after leaving the stall;
				// leaving requires more than 5 s stalled, so it starts above 5. The nose is pulled
				// down and a small yaw torque is applied, while stalloTime falls by 1.5·dt. From
				// 5.0 that lasts about 3.3 s.
				RigidBody.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.down, transform.right), Time.deltaTime * Mathf.Clamp(stalloTime * 0.1f * 0.25f, 0f, 1f));
				RigidBody.AddRelativeTorque(0f, Easing.EaseIn(Mathf.Clamp(stalloTime * 0.002f, 0f, 1f), EasingType.Quadratic) * 2.5f * versoDelloStallo * 0.005f, 0f, ForceMode.Acceleration);
				stalloTime -= Time.deltaTime * 1.5f;
			}
		}
		else
		{
			// Stall -- Rateo attuale... (spegnimento lineare stallo)
			RigidBody.drag = Mathf.Lerp(RigidBody.drag, 0.05f, Time.deltaTime);
			// While stalled, drag eases toward 0.05 and angular drag toward 2.
			RigidBody.angularDrag = Mathf.Lerp(RigidBody.angularDrag, 2.0f, Time.deltaTime);

			// Speed is the velocity along the nose, set to 0 when the nose points more than 90°
			// away from the motion.
			Velocita = Vector3.Project(RigidBody.velocity, transform.forward).magnitude;

			// Se il muso punta contro il moto la velocita e' nulla
			if(Vector3.Angle(transform.forward, RigidBody.velocity) > 90f)
				Velocita = 0f;

			// Uscita dallo stallo
			if(Velocita > StallSpeed * 1.08f && stalloTime > 5f)
			{
				// Controlli stabilizzati per il nose down per stallo
				LowPassFilterFactor = 0.001f;
				// Leaving the stall needs more than 1.08·StallSpeed and more than 5 s stalled; the
				// tilt filter is then reseeded at weight 0.001.
				lowPassValueq = Quaternion.Euler(transform.eulerAngles);
				TempRot.y = transform.eulerAngles.y;

				Stallo = false;

				this.goAudioAlarm.GetComponent<AudioSource>().Stop();
			}
			else
			{
				// Still stalled: the filter weight is fixed at 0.02 and thrust acts without drag.
				stalloTime += Time.deltaTime;

				LowPassFilterFactor = 0.02f;

				// Efficienza del motore in funzione dell'altitudine rispetto alla AltTang
				float engineEfficency = 0f;
				// Unlike the normal-flight version, efficiency above AltTang always falls over
				// 6000 units.
				if(Altitude < AltTang)
					engineEfficency = this.powerResult.powerFactor * (0.8f + 0.2f*(Altitude / AltTang));
                else
					engineEfficency = this.powerResult.powerFactor * (1f - (Altitude - AltTang) / 6000f);

				Accelerazione = MaxPower * engineEfficency / RigidBody.mass;

				RigidBody.AddRelativeForce(0, 0, Accelerazione, ForceMode.Acceleration);

				// The velocity direction bends toward the nose by only 1% of the filter target per
				// step, and its length is kept.
				RigidBody.velocity = RigidBody.velocity.magnitude * Vector3.Lerp(RigidBody.velocity.normalized, transform.forward, (LowPassFilterFactorTarget * 0.01f));

				// Nose down (positivo scende)
				RigidBody.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.down, transform.right), Time.deltaTime * Mathf.Clamp(stalloTime * 0.01f, 0f, 1f));

				// Solo spin durante la fase di stallo
				RigidBody.AddRelativeTorque(0f, (Easing.EaseIn(Mathf.Clamp((stalloTime - (1f / 2f)) * 2 * 0.01f, 0f, 1f), EasingType.Quadratic) * 0.25f * versoDelloStallo), (0f), ForceMode.Acceleration);

				// In stallo nessuna portanza
				Portanza = 0f;
			}
		}
	}

	// Aggancio al cavo di arresto
	public void AgganciatoCavo(int wireNumber)
	{
		// Runs only once per hookup; a set Agganciato blocks repeats.
		if(this.Agganciato == true)
			return;

		// Applicazione dello springjoint con il cavo di arresto piu vicino al punto di atterraggio
		RigidBody.drag = 0.3f;
		RigidBody.angularDrag = 2f;

		// An existing SpringJoint is reused unchanged. A new one links to the Rigidbody on the
		// object named "cavo"+wireNumber, anchored below and behind the centre, with spring and
		// damper 2000 and slack up to 40.
		SpringJoint joint = this.gameObject.GetComponent(typeof(SpringJoint)) as SpringJoint;

		if(joint == null)
		{
			joint = this.gameObject.AddComponent<SpringJoint>();

			// Istanziamo il riferimento
			joint.connectedBody = GameObject.Find("cavo" + wireNumber.ToString()).GetComponent<Rigidbody>();
			joint.anchor = new Vector3(0, -2, -8);
			joint.spring = 2000f;
			joint.damper = 2000f;
			joint.maxDistance = 40f;
		}
		
		this.Agganciato = true;
		this.WireNumber = wireNumber;
	}

	// Contatto di una ruota con il terreno
	public void Atterraggio(Collider collider, Wheel wheel, WheelHit wheelHit)
	{
		// While AircraftOver is set, its name picks the surface unless the collider itself is the
		// runway.
		string colliderName = collider.name;

		if(this.AircraftOver != null && colliderName != "runway")
			colliderName = this.AircraftOver.name;

		// Siamo atterrati
		if(this.Stato == eAereoState.INVOLO)
		{
			// First touchdown from flight: the touch count resets, the landing place is looked up,
			// and Stato moves to ATTERRAGGIO for UpdateAtterraggio to check the gear.
			this.wheelTouches = 0;

			this.AtterratoIn = string.Empty;

			Transform parentTransform;

			// The search starts at AircraftOver's parent when there is one, otherwise at the
			// collider's parent.
			if(this.AircraftOver != null && this.AircraftOver.transform.parent != null)
				parentTransform = this.AircraftOver.transform.parent;
			else
				parentTransform = collider.transform.parent;

			// This walks up the hierarchy until a TargetTag with a name is found. AtterratoIn stays
			// empty if none exists.
			while(parentTransform != null && string.IsNullOrEmpty(this.AtterratoIn))
			{
				TargetTag parentTargetTag = parentTransform.GetComponent<TargetTag>();

				if(parentTargetTag != null)
					this.AtterratoIn = parentTargetTag.Name;
				parentTransform = parentTransform.transform.parent;
			}

			Debug.Log("Atterrato in:" + this.AtterratoIn);

			this.Stato = eAereoState.ATTERRAGGIO;
		}
		else
		{
			// Later touches only count contacts for UpdateTerra's lift-off check, and set the
			// level's active aircraft to ATTERRATOBASE below speed 2 or to ATERRA otherwise.
			this.wheelTouches++;

			if(Level.ActiveLevel.ActiveAircraft.Velocita < 2f)
				Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATTERRATOBASE;
			else
				Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATERRA;
		}

		// Terrain check
		float localMaxLandingSpeed = this.MaxLandingSpeed;
		// The collider name picks the surface limits. The negative limits for Ocean and other
		// surfaces make every speed count as too fast. Example: the default -5000 at speed 10
		// gives terrain braking 30·(10+2500) = 75300 and damage (10+5000)·10 = 50100.
		float localKineticFriction = 0f;

		ContactType contactType = ContactType.Asfalto;

		switch(colliderName)
		{
			// Pista
			case "runway":

			case "over_runway":

				localMaxLandingSpeed = this.MaxLandingSpeed;
				localKineticFriction = 0f;
				contactType = ContactType.Asfalto;
				break;
	
			// Pista nel deserto
			case "over_desert_runway":

				localMaxLandingSpeed = this.MaxLandingSpeed * 0.95f;
				localKineticFriction = 0f;
				contactType = ContactType.Terra;
				break;

			// Strada
			case "street":

			case "over_street":

			// StradaHangar
			case "stradahangar":

			case "over_stradahangar":

				localMaxLandingSpeed = 50f;
				localKineticFriction = 5f;
				contactType = ContactType.Terra;
				break;

			// StradaParcheggio
			case "streettaxi":

			case "over_stradaext":

				localMaxLandingSpeed = this.MaxTaxiSpeed;
				localKineticFriction = 5f;
				contactType = ContactType.Asfalto;
				break;

			// Oceano
			case "Ocean":

				// Water also gets an impulse torque about the right axis that grows with speed.
				localMaxLandingSpeed = -10000f;
				localKineticFriction = 300f;

				contactType = ContactType.Mare;

				// Planata a pelo d'acqua
				RigidBody.AddTorque(transform.right * 100000f * Velocita, ForceMode.Impulse);	

				break;

			default:

				contactType = ContactType.Terra;
				localMaxLandingSpeed = -5000f;
				localKineticFriction = 30f;
				break;
		}

		// Frenata dovuta al terreno
		if(Velocita > localMaxLandingSpeed / 2f)
			wheel.terrianBrake = localKineticFriction * (Velocita - localMaxLandingSpeed / 2f);	

		// Magnitude of the vertical velocity, so upward motion counts as much as sinking.
		float verticalVelocity = Vector3.Project(this.Velocity, Vector3.down).magnitude;

		// Danno: atterraggio veloce -- Min danno: 0, Max danno: 100000
		float brokenFactor = Mathf.Clamp((Velocita - localMaxLandingSpeed) * 10f + verticalVelocity * 10f, 0f, 100000f);

		// A Max FPM si rompono sempre le ruote
		if (verticalVelocity > this.MaxVerticalLandingSpeed)
			brokenFactor += 10000;

		wheel.addBrokenFactor(brokenFactor);

		// For wheels that simulate the fuselage, ground friction is 1.5× the base and multiplies
		// by (4-v)·5 below speed 4; at v 2 that is ×10.
		if(wheel.simulateFuseSkid)
		{
			// Modifico il coefficente di attrito in funzione della velocita
			this.fattoreAerodinamicoRuntimeTerra = this.fattoreAerodinamicoTerra * (1f + 0.5f);

			if(Velocita < 4f)
				this.fattoreAerodinamicoRuntimeTerra *= (4f - Velocita) * 5f;

			wheel.OnTerrain(Velocita * (5f));

			// A first touch above 30 on asphalt starts a fuselage skid. Otherwise a random
			// particle spurt becomes likelier with speed: at 23 the roll must beat 600, about 40%.
			// Touching off asphalt or moving above 63 adds 1000 damage each.
			if(wheel.touchCount == 0 && Velocita > 30f && contactType == ContactType.Asfalto)
			{
				fuseSkidding = true;
				wheel.Skid(1f / 10f);
			}
			else if(UnityEngine.Random.Range(1, 1000) > 1000f - ((Velocita - (3f)) * 20f))
			{
				wheel.SkidParticle(1f / 10f);
			}

			if(contactType != ContactType.Asfalto)
				wheel.addBrokenFactor(1000);

			if(Velocita > 63f)
				wheel.addBrokenFactor(1000);
		}
		else
		{
			// Skid
			if(wheel.touchCount == 0 && Velocita > 30f && contactType == ContactType.Asfalto)
				wheel.Skid(Velocita / 15f);

			// Fuori dall'asfalto
			if(contactType != ContactType.Asfalto)
				wheel.OnTerrain(Velocita);
		}

		// Attrito dell'acqua
		if (contactType == ContactType.Mare)
		{
			// On water the splash moves to the touching wheel and starts emitting.
			goSplash.transform.position = wheel.transform.position;
			goSplash.GetComponent<ParticleEmitter>().emit = true;
		}

		// Incremented after the checks above, so touchCount 0 marks the first contact of that
		// wheel.
		wheel.touchCount++;

		// A wheel whose health has dropped below zero after this damage breaks, with the crash
		// sound.
		if(wheel.healt < 0 || brokenFactor < -6000)
		{
			this.goAudioCrash.GetComponent<AudioSource>().Play();
			wheel.Broke();
		}
	}

	// Aereo in atterraggio
	protected void UpdateAtterraggio()
	{
		// Senza carrello abbassato l'atterraggio e' una collisione
		if(LandingGearState != eGearState.DOWN && LandingGearState != eGearState.UNLOCK)
			this.Collisione(string.Empty);
		else
		{
			// Stallo si spegne da se
			this.Stallo = false;

			// Gear DOWN or UNLOCK counts as a landing; any other gear state is a crash. On landing
			// the stall and alarm are cleared and a 0.3 s contact window starts.
			this.goAudioAlarm.GetComponent<AudioSource>().Stop();

			wheelTouchesTimeLeft = 0.3f;

			// Vertical speed is removed from the position-based velocity so the aircraft settles
			// rather than bounces; horizontal speed is kept.
			RigidBody.velocity = new Vector3(Velocity.x, 0f, Velocity.z);

			Stato = eAereoState.ATERRA;
			RigidBody.drag = 0.1f;
			RigidBody.angularDrag = 0.2f;
		}
	}

	// Aereo in ammaraggio
	protected virtual void UpdateAmmaraggio()
	{
		// Con il carrello non alzato l'ammaraggio e' una collisione
		if(this.LandingGearState != eGearState.UP)
			this.Collisione(string.Empty);
		else
		{
			// Stallo si spegne da se
			this.Stallo = false;

			this.goAudioAlarm.GetComponent<AudioSource>().Stop();

			wheelTouchesTimeLeft = 0.3f;

			// Water landing needs the gear UP; the full velocity, vertical part included, is kept,
			// with angular drag 2 instead of 0.2.
			RigidBody.velocity = new Vector3(Velocity.x, Velocity.y, Velocity.z);

			Stato = eAereoState.INMARE;
			RigidBody.drag = 0.1f;
			RigidBody.angularDrag = 2f;
		}
	}

	// Aereo a terra
	protected void UpdateTerra()
	{
		// Lo stallo da terra non esiste
		this.Stallo = false;

		// Fattore di reattivita comandi
		LowPassFilterFactorTarget = 0.02f + ((Velocita - StallSpeed) / (StableFlight - StallSpeed)) * 0.02f;

		// Ground update order: filter target, then speed, then the lift-off check, suspension
		// noise, steering, wheel damage, lift and drag, brakes, thrust, and pitch torque. The
		// target is 0.02 plus 0.02 times the speed fraction and drops below 0.02 under stall
		// speed. Example: stall 60, stable 120, speed 30 gives 0.01.
		Velocita = Vector3.Project(RigidBody.velocity, this.transform.forward).magnitude;

		// Se la velocita e' negativa rispetto alla direzione in cui sono girato vado a marcia indietro
		bool isMovingForword = this.transform.InverseTransformDirection(this.RigidBody.velocity).z > 0f;

		// Controllo effettivo touch a terra
		if(this.wheelTouchesTimeLeft < 0f)
		{
			// Nessun contatto con le ruote: si torna in volo
			if(this.wheelTouches == 0 && !this.Agganciato && Master.GameState == eGameState.PLAYING)
			{
				// If no wheel reported a contact during the 0.3 s window, the aircraft is not
				// hooked and play is on, it counts as airborne and goes through takeoff.
				this.UpdateDecollo();
				return;
			}

			// A new 0.3 s window starts with the contact count cleared; Atterraggio refills it.
			this.wheelTouchesTimeLeft = 0.3f;

			this.wheelTouches = 0;
		}
		else
			this.wheelTouchesTimeLeft -= Time.deltaTime;

		// Scie di condensazione off
		this.wingDxTrailRenderer.enabled = false;
		this.wingSxTrailRenderer.enabled = false;

		// Suspension distance with random noise
		this.wheelFront.suspensionDistance = 0.21f + Mathf.Min(0.02f, Mathf.Abs(deltaYY) * UnityEngine.Random.value * (1f - Mathf.Max(0f, (StallSpeed - Velocita) / StallSpeed)));
		// Each of the four suspensions gets 0.21 plus up to 0.02 of noise scaled by |deltaYY| and
		// a random value. Below stall speed the noise shrinks linearly, reaching 0 at rest.
		this.wheelLeft.suspensionDistance = 0.21f + Mathf.Min(0.02f, Mathf.Abs(deltaYY) * UnityEngine.Random.value * (1f - Mathf.Max(0f, (StallSpeed - Velocita) / StallSpeed)));
		this.wheelRight.suspensionDistance = 0.21f + Mathf.Min(0.02f, Mathf.Abs(deltaYY) * UnityEngine.Random.value * (1f - Mathf.Max(0f, (StallSpeed - Velocita) / StallSpeed)));
		this.wheelBack.suspensionDistance = 0.21f + Mathf.Min(0.02f, Mathf.Abs(deltaYY) * UnityEngine.Random.value * (1f - Mathf.Max(0f, (StallSpeed - Velocita) / StallSpeed)));

		// Sterzo dovuto allo sbilanciamento dei motori
		float enSteer = -this.powerResult.powerBalance * 0.25f;

		// Condizione di inversori attivi in avanzamento
		if(this.inversori > 0f && isMovingForword)
			enSteer *= -1f;

		// The steering range comes from steeringCurve at speed/100, clamped to 0..1 and times 65°.
		// Engine imbalance adds a steer term that flips sign with reversers on while moving
		// forward.
		float steeringRange = Mathf.Clamp01(this.steeringCurve.Evaluate(Mathf.Clamp01(Velocita / 100f))) * 65f;

		// Valore per i modi di sterzo via Ctrl o Iphone
		float noseWheelAngle;

		if(Master.InputKeyboard)
		{
			// The visual nose wheel turns 70° per unit of AsseH, limited to ±65°. The physics
			// steer is (imbalance+AsseH)·(5+range), limited to ±75°. Example: AsseH 0.5 gives a
			// 35° visual angle, and 35° physics steer at full range.
			noseWheelAngle = Mathf.Clamp(AsseH * 70f, -65, 65);
			this.wheelFrontScript.steerAngle = Mathf.Clamp((enSteer + AsseH) * (5 + steeringRange), -75f, 75f);
		}
		else
		{
			// Tilt steering uses YawNoSens/90 in place of AsseH, with the opposite sign.
			noseWheelAngle = Mathf.Clamp(-InputManager.ActiveInputManager.YawNoSens / 90f * 70f, -65, 65);
			this.wheelFrontScript.steerAngle = Mathf.Clamp((enSteer - (InputManager.ActiveInputManager.YawNoSens / 90f)) * (steeringRange + 5), -75f, 75f);
		}
		
		// Physic steering force
		if(Velocita > 10f)
			RigidBody.AddRelativeTorque(0f, Time.deltaTime * this.wheelFrontScript.steerAngle * this.simulateSteeringForce, 0f, ForceMode.VelocityChange);

		float wheelSteerAngle; // Declared before to maintains wheel Steering angle on Damage

		// Deflated wheels wander toward random angles within ±45°, and above speed 20 each is
		// deflated with a force of 0.15·speed.
		if(damageManager.wheelDeflated.isCurrentyDamaged)
		{
			wheelBackScript.steerAngle = wheelLeftScript.steerAngle = wheelRightScript.steerAngle =
				wheelSteerAngle = Mathf.LerpAngle(wheelLeftScript.steerAngle, UnityEngine.Random.Range(-45, 45), Time.deltaTime * 2f);

			wheelFrontScript.steerAngle = Mathf.LerpAngle(wheelFrontScript.steerAngle, UnityEngine.Random.Range(-45, 45), Time.deltaTime * 2f);

			Wheel_Damaged = true;

			// Wheel.Deflate apply force because of non static position
			if (Velocita > 20f)
			{
				wheelFront.GetComponent<Wheel>().Deflate(Velocita * 0.15f);
				wheelRight.GetComponent<Wheel>().Deflate(Velocita * 0.15f);
				wheelLeft.GetComponent<Wheel>().Deflate(Velocita * 0.15f);
				wheelBack.GetComponent<Wheel>().Deflate(Velocita * 0.15f);
			}
		} else
		{
			if (Wheel_Damaged)
			{
				// After repair every wheel's steer angle is reset to 0, once.
				Wheel_Damaged = false;
				wheelBackScript.steerAngle = wheelFrontScript.steerAngle = wheelLeftScript.steerAngle = wheelRightScript.steerAngle = wheelSteerAngle = 0f;
			}
		}

		// Vapore ruote in curva
		if(Mathf.Abs(noseWheelAngle) > 40 && Velocita > 50 && UnityEngine.Random.Range(0, 100) > 97)
			wheelFront.GetComponent<Wheel>().Skid(Velocita * 0.1f);

		// Sterzo ruote
		goWheelMeshFront.transform.localEulerAngles = new Vector3(goWheelMeshFront.transform.localEulerAngles.x, noseWheelAngle, goWheelMeshFront.transform.localEulerAngles.z);

		// Resistenza in funzione dell'inclinazione
		float levelFactor = Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * Mathf.Cos(transform.eulerAngles.z * Mathf.Deg2Rad);

		// Coefficiente aerodinamico
		float correctCoefficenteAerodinamico = this.CoefficienteAerodinamica;

		// Applico la formula della portanza sono a terre
		if(Velocita < StallSpeed * (1f + FattorePortanzaProporzionale))
			Portanza = (BasePortanzaTerra + CoefficientePortanzaFlap) * (0.5f + (Velocita - StallSpeed) / (StallSpeed * FattorePortanzaProporzionale) * 0.5f) * (1f - levelFactor * InfluenzaAngoloNellaPortanzaTerra) + Mathf.Min((1f - Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad)) * 700f, 9f);
		else
			Portanza = (BasePortanzaTerra + CoefficientePortanzaFlap) + Mathf.Min((1f - Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad)) * 700f, 9f);

		// Ground lift ramps as in flight but from half strength at StallSpeed, plus a nose-up
		// bonus of min((1-cos pitch)·700, 9). At 10° that is about 10.6, capped to 9. It is cut to
		// 10% for "RBJ30" while the fuselage skids.
		if(this.fuseSkidding && Master.Aircraft.Equals("RBJ30"))
			Portanza *= 0.1f;

		// Resistenza
		if(this.Velocita > 0.1f)
			this.Resistenza = (Velocita * Velocita) * (correctCoefficenteAerodinamico) * (fattoreAerodinamicoTerra + fattoreAerodinamicoRuntimeTerra) + 2000f / Mathf.Abs(Velocita);
		else
			this.Resistenza = 0f;

		// Ground drag is v²·coef·(base+runtime factor)+2000/|v|. The runtime friction boost set in
		// Atterraggio then decays at 0.5·dt per step.
		fattoreAerodinamicoRuntimeTerra = Mathf.Lerp(fattoreAerodinamicoRuntimeTerra, 0, Time.deltaTime * .5f);	

		// Influenza  della frenata sulla perdita portanza
		Portanza -= 5f * AirBrake;

		// Frenata su ruote
		float coefficenteFrenata2 = 0f;
		// Wheel braking is 10+0.35/v² (10.0035 at v 10), cut to 75% when no airbrake is out.
		float coefficenteFrenata1 = 10f + 0.35f / (Velocita * Velocita);

		if(AirBrake == 0f)
			coefficenteFrenata1 *= .75f;

		// Scaled by 1-0.85·total tank ratio, so full tanks leave 15%, and by GearBrake. Brake
		// damage sets it to 0.
		coefficenteFrenata1 = coefficenteFrenata1 * (1f - ((this.fuelManager.getTankRatio() * 0.85f))) * GearBrake;

		// Danno freni
		if(damageManager.brake.isCurrentyDamaged)
			coefficenteFrenata1 = 0f;

		// Icing without anti-ice gives the right wheel an extra 75% of the normal value while both
		// wheels drop to 10%, so braking pulls to one side. With anti-ice both keep 70%.
		if (damageManager.IceCondition) {
			if(this.AntiIceOn == false) {
				//pattinaggio
				coefficenteFrenata2 = coefficenteFrenata1*0.75f;
				coefficenteFrenata1 *= 0.1f;
			} else {
				coefficenteFrenata1 *= 0.7f;
			}
		}

		// FattorePotenzaFreni applies only to the shared term; the icing extra was taken before
		// it.
		coefficenteFrenata1 = this.FattorePotenzaFreni * coefficenteFrenata1;

		if(goModel.name == "R71" && GearBrake > 0f)
			Resistenza *= m_FattoreRallentamento;
	
		float physicMul = 1f; 
			
		// Reversers push backward only while moving forward; moving backward, only drag acts.
		// Without reversers, thrust acts, and the brake multiplier becomes (1-power)·min(v,20)/20.
		if(inversori > 0f)
		{
			if(isMovingForword)
			{
				Accelerazione = ((-(MaxPower * this.PotenzaInversori) * inversori * this.powerResult.powerFactor) - Resistenza) / RigidBody.mass;
			}
			else
			{
				Accelerazione = (0f - Resistenza) / RigidBody.mass;
			}
		}
		else
		{
			Accelerazione = ((MaxPower * this.powerResult.powerFactor) - Resistenza) / RigidBody.mass;

			if (this.powerResult.powerFactor > 0f)
				physicMul = ((1f - this.powerResult.powerFactor) * (Mathf.Clamp(Velocita, 0f, 20f) / 20f));
		}

		// Final brake scale of 1e-9. Example: power 0.5 at speed 20 gives 0.5e-9 per unit of brake
		// coefficient.
		physicMul *= 0.000000001f;

		// The right wheel also takes the icing extra; the rear wheel brakes only while the gear is
		// damaged.
		wheelLeft.brakeTorque = (coefficenteFrenata1 + wheelLeftScript.terrianBrake) * physicMul;
		wheelRight.brakeTorque = (coefficenteFrenata1 + wheelRightScript.terrianBrake + coefficenteFrenata2) * physicMul;
	
		if(damageManager.gear.isCurrentyDamaged)
			wheelBack.brakeTorque = (coefficenteFrenata1 + wheelBackScript.terrianBrake) * physicMul;
		
		// Applico la trazione
		RigidBody.AddRelativeForce(0, 0, Accelerazione, ForceMode.Acceleration);

		// Applico la forza di sostentamento
		if(powerResult.powerFactor > 0.5f)
			RigidBody.AddForce(0f, Portanza, 0f, ForceMode.Acceleration);

		// In prossimita dello stallo non ho modo di "girare" :)
		float aerodynamicAlignments = Easing.EaseIn(1f - Mathf.Max(0f, (StallSpeed - Velocita) / StallSpeed), EasingType.Quartic);

		// Resistenza in funzione della velocita
		RigidBody.drag = Mathf.Clamp((Velocita * Velocita) / 250000f, 0.01f, 0.2f);

		// Lift on the ground acts only above half power, and drag is v²/250000 clamped to
		// 0.01..0.2 (0.04 at v 100). Nose-up torque applies only while local pitch reads above
		// 180°; nose-down only between 354° and 5°. Torque fades near stall speed.
		if(Master.InputKeyboard)
		{
			if(AsseV > 0)
			{
				// Nose UP - imposto un limite oltre al quale non salgo piu
				if (transform.localEulerAngles.x > 180f)
					RigidBody.AddRelativeTorque(Time.deltaTime * aerodynamicAlignments * AsseV * TakeOffTorque, 0f, 0f, ForceMode.VelocityChange);
			}
			else if (transform.localEulerAngles.x > 354f || transform.localEulerAngles.x < 5f)
			{
				// Nose DOWN per carrello
				RigidBody.AddRelativeTorque(Time.deltaTime * aerodynamicAlignments * AsseV * TakeOffTorque, 0f, 0f, ForceMode.VelocityChange);
			}
		}
		else
		{
			// Tilt input maps Pitch/20, clamped to ±1, onto the same torque.
			if (InputManager.ActiveInputManager.Pitch > 0f)
			{
				// Nose UP - imposto un limite oltre al quale non salgo piu
				if (transform.localEulerAngles.x > 180f)
					RigidBody.AddRelativeTorque(Time.deltaTime * aerodynamicAlignments * Mathf.Clamp(InputManager.ActiveInputManager.Pitch / 20f, -1f, 1f) * TakeOffTorque, 0f, 0f, ForceMode.VelocityChange);
			}
			else if (transform.localEulerAngles.x > 354f || transform.localEulerAngles.x < 5f)
			{
				// Nose DOWN per carrello
				RigidBody.AddRelativeTorque(Time.deltaTime * aerodynamicAlignments * Mathf.Clamp(InputManager.ActiveInputManager.Pitch / 20f, -1f, 1f) * TakeOffTorque, 0f, 0f, ForceMode.VelocityChange);
			}
		}
	}

	// Aereo in mare
	protected virtual void UpdateMare()
	{
	}

	/// <summary>
	/// Pausing stops the turbine, records which gear, explosion, crash and flap sounds were
	/// playing, then pauses them. Resuming restarts the turbine and flap sounds only if the
	/// aircraft has not exploded. The other sounds restart only if they were playing at pause time.
	/// </summary>
	public virtual void ReplayPauseChanged(bool ReplayPaused)
	{
		if(ReplayPaused)
		{
			this.goAudioTurbina.GetComponent<AudioSource>().Stop();

			this.audioGearPlaying = this.goAudioGear.GetComponent<AudioSource>().isPlaying;
			this.audioExplosionPlaying = this.goAudioExplosion.GetComponent<AudioSource>().isPlaying;
			this.audioCrashPlaying = this.goAudioCrash.GetComponent<AudioSource>().isPlaying;

			this.goAudioGear.GetComponent<AudioSource>().Pause();
			this.goAudioExplosion.GetComponent<AudioSource>().Pause();
			this.goAudioCrash.GetComponent<AudioSource>().Pause();

			// Flap Audio Pause
			this.audioFlaps_Start_Playing = this.goAudioFlap_Start.GetComponent<AudioSource>().isPlaying;
			this.audioFlaps_End_Playing = this.goAudioFlap_End.GetComponent<AudioSource>().isPlaying;
			this.audioFlaps_Loop_Playing = this.goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying;
			
			goAudioFlap_Start.GetComponent<AudioSource>().Pause();
			goAudioFlap_End.GetComponent<AudioSource>().Pause();
			goAudioFlap_Loop.GetComponent<AudioSource>().Pause();
		}
		else
		{
			if(this.Stato != eAereoState.ESPLOSO)
			{
				this.goAudioTurbina.GetComponent<AudioSource>().Play();

				// Flap Audio Start
				if(audioFlaps_Start_Playing)
					goAudioFlap_Start.GetComponent<AudioSource>().Play();
				
				if(audioFlaps_End_Playing)
					goAudioFlap_End.GetComponent<AudioSource>().Play();
				
				if(audioFlaps_Loop_Playing)
					goAudioFlap_Loop.GetComponent<AudioSource>().Play();
			}
			
			if(this.audioGearPlaying)
				this.goAudioGear.GetComponent<AudioSource>().Play();
			
			if(this.audioExplosionPlaying)
				this.goAudioExplosion.GetComponent<AudioSource>().Play();
			
			if(this.audioCrashPlaying)
				this.goAudioCrash.GetComponent<AudioSource>().Play();
		}
	}

	public void SetAudioTurbinaDoppler(float DopplerLevel)
	{
		// Sets how strongly the turbine audio reacts to relative motion.
		this.goAudioTurbina.GetComponent<AudioSource>().dopplerLevel = DopplerLevel;
	}

	/// <summary>
	/// Surface classes for wheel contacts: only asphalt allows the first-touch skid, and the others
	/// add terrain friction or damage.
	/// </summary>
	private enum ContactType
	{
		Asfalto,
		Terra,
		Mare
	}

	public override void SetReplayFrame(ObjectFrame Frame)
	{
		ObjectFrameAircraft localFrame = Frame as ObjectFrameAircraft;

		// Frame spacing in real time; Velocity is taken from the move before the new position is
		// applied, so this order matters.
		localDeltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		
		Velocity = (localFrame.Position - transform.position) / localDeltaTime;
		// Velocita is the length of the recorded Velocity, not of the move just measured.
		Velocita = localFrame.Velocity.magnitude;

		if (Level.ActiveLevel.Ocean != null)
		{
			Level.ActiveLevel.Ocean.ReplayUpdate(Velocity, localDeltaTime);
		}

		// Turbina audio replay
		Engine.EngineNoiseData data = goEngineManager.getReplayNoiseData();
		
		// Replay pitch handles reversers differently from live play: full reversers give 0.75× and
		// half give 0.875×.
		float enginePitch = baseTurbinePitchForView[Master.CameraView] + (baseTurbinePitch * data.pitch);
		
		if(inversori > 0f)
			enginePitch = (enginePitch * 0.75f) + enginePitch * (1f - inversori) * 0.25f;
		
		// Update sicuro con compare
		if(goAudioTurbina.GetComponent<AudioSource>().pitch != enginePitch)
			goAudioTurbina.GetComponent<AudioSource>().pitch = enginePitch;
		
		if(goAudioTurbina.GetComponent<AudioSource>().volume != data.volume)
			goAudioTurbina.GetComponent<AudioSource>().volume = data.volume;
		
		if(goAudioTurbina.transform.localPosition.x != data.pan * 25)
			goAudioTurbina.transform.localPosition = Vector3.right * data.pan * 25f;
		
		if(!goAudioTurbina.GetComponent<AudioSource>().isPlaying && data.volume > 0f && Stato != eAereoState.ESPLOSO)
			goAudioTurbina.GetComponent<AudioSource>().Play();
		
		if(data.volume == 0f && goAudioTurbina.GetComponent<AudioSource>().isPlaying)
			goAudioTurbina.GetComponent<AudioSource>().Stop();
		
		// Variabili opzionali riconvertite per replay
		OptionA = localFrame.OptionA;
		OptionB = localFrame.OptionB;

		// An exploded frame leaves the pose alone so the crash effects stay in control.
		if(localFrame.StatoAereo != eAereoState.ESPLOSO)
		{
			transform.position = localFrame.Position;
			transform.eulerAngles = localFrame.EulerAngles;
		}

		// Gestione come se fosse un evento la modifica dello stato
		if(Stato != localFrame.StatoAereo)
		{
			// A state change is replayed as an event. ESPLOSO restores the stored collision pose
			// and velocity and runs Collisione again.
			Stato = localFrame.StatoAereo;

			switch(Stato)
			{
				case eAereoState.ATERRA:
					break;

				// Siamo in crash, ripristino posizione, euler angles, e velocita final crash
				case eAereoState.ESPLOSO:
					transform.localPosition = collisionPosition;
					transform.localEulerAngles = collisionRotation;
					Velocity = collisionVelocity;

					Collisione(collisionName);
					break;
			}
		}

		// Replay Camera :O
		if(Stato == eAereoState.ESPLOSO)
		{
			// The replay camera follows the crash target once exploded, otherwise the aircraft.
			replayCameraDynamicTarget.target = crashLookTarget.transform;
			replayCameraDynamicTarget.velocity = crashLookTarget.velocity;
		}
		else
		{
			replayCameraDynamicTarget.target = transform;
			replayCameraDynamicTarget.velocity = Velocity;
		}
		
		if(Stato != eAereoState.ESPLOSO)
		{
			// Non-exploded frames copy the controls back and then render the tail, airbrake and
			// reverser from them, as live play does.
			SetFlaps(localFrame.Flaps);

			// Motore
			goEngineManager.setAveragePowerRequested(localFrame.Potenza);

			// Airbrakes intensity
			AirBrake = localFrame.Airbrake;

			AsseH = localFrame.AsseH;
			AsseV = localFrame.AsseV;
			inversori = localFrame.inversori;
			RudderValue = localFrame.rudder;

			// Rudder
			if(!localFrame.brokenRudder)
			{
				// The rudder visuals are reset or broken once per change, tracked by the rendered
				// flag.
				if(damageManager.rudder.rendered)
				{
					goRudder.transform.localEulerAngles = Vector3.zero;
				}

				damageManager.rudder.rendered = false;
			}
			else
			{
				if(!damageManager.rudder.rendered)
				{
					// Spinning rudder proprierties, fire and sound effect
					if(goRudder.GetComponent<ParticleSystem>())
						goRudder.GetComponent<ParticleSystem>().Play();
					
					goRudder.transform.localEulerAngles = Vector3.right * damageManager.rudder.damageAmount * 5f + Vector3.forward * damageManager.rudder.damageAmount * 10f;
					damageManager.rudder.rendered = true;
				}
			}

			// Settaggio Position ed EulerAngle Root
			transform.position = localFrame.Position;
			// Position is applied again here after the rudder and control updates.
			transform.eulerAngles = localFrame.EulerAngles;
			
			// Settaggio flap / alettoni / equilibratori / timone
			SetTail();

			// Settaggio Airbrakes
			SetAirbrake();

			// Settaggio Inversori
			RenderInversor();
		
			// Fumi
			fuelManager.leftDefuel.DefuelReplay(localFrame.defuelLeft);
			// Fuel-dump smoke is replayed from the recorded flags.
			fuelManager.rightDefuel.DefuelReplay(localFrame.defuelRight);
				
			// Flames flicker when the recorded power is above 0.9, matching the live check.
			if (localFrame.Potenza > 0.9f)
			{
				// Dimensioni casuali ma nel range per la fiamma
				float burnScaleX = UnityEngine.Random.Range(m_goBurnScaleOnX - m_goBurnScaleDelta, m_goBurnScaleOnX + m_goBurnScaleDelta);
				float burnScaleZ = UnityEngine.Random.Range(m_goBurnScaleOnZ - m_goBurnScaleDelta, m_goBurnScaleOnZ + m_goBurnScaleDelta);
				float burnScaleY = UnityEngine.Random.Range(m_goBurnScaleOnY - m_goBurnScaleDelta, m_goBurnScaleOnY + m_goBurnScaleDelta);
				
				if(goBurnDx != null)
				{
					if (Master.Aircraft.Equals("RU145"))
					{
						if (goBurnDx1 != null)
						{
							goBurnDx1.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
							goBurnDx1.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
						}
						if (goBurnDx2 != null)
						{
							goBurnDx2.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
							goBurnDx2.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
						}
					}
					else
					{
						goBurnDx.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
						goBurnDx.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
					}
				}

				if(goBurnSx != null)
				{
					if (Master.Aircraft.Equals("RU145"))
					{

						if (goBurnSx1 != null)
						{
							goBurnSx1.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
							goBurnSx1.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
						}
						if (goBurnSx2 != null)
						{
							goBurnSx2.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
							goBurnSx2.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
						}
					}
					else
					{
						goBurnSx.transform.localScale = new Vector3(burnScaleX, burnScaleY, burnScaleZ);
						goBurnSx.transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f));
					}
				}
			}

			// Damage Gear
			damageManager.gear.isCurrentyDamaged = localFrame.GearBroken;
			
			// Sincronizzazione con le animazioni del carrello
			if(localFrame.GearState == eGearState.TODOWN || localFrame.GearState == eGearState.DOWN)
				{
					// Gear animations start only on a real change. The checks read the previous
					// LandingGearState, so the copy from the frame has to come last.
					if(LandingGearState != eGearState.DOWN && LandingGearState != eGearState.TODOWN && LandingGearState != eGearState.UNLOCK)
						SetLandingGearDown();
				}
			
			if(localFrame.GearState == eGearState.TOUP || localFrame.GearState == eGearState.UP)
				if(LandingGearState != eGearState.UP && LandingGearState != eGearState.TOUP)
					SetLandingGearUp();
					
			if(LandingGearState == eGearState.UNLOCK && localFrame.GearState == eGearState.DOWN)
				ReplayRepairGearAnimation();
			
			// UNLOCK followed by a DOWN frame replays the repair animation before the state is
			// copied.
			LandingGearState = localFrame.GearState;
		}
		else
		{
			// Fine esplosione
			if(goSplash.GetComponent<ParticleEmitter>().emit == true)
			{
				// The splash follows the water line and stops once slow or above water; it starts
				// only when moving faster than 2 at or below y 0.
				goSplash.GetComponent<ParticleEmitter>().transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

				// Spenta se lenta o uscita dal mare
				if(RigidBody.velocity.magnitude < 2f || transform.position.y > 0f)
					goSplash.GetComponent<ParticleEmitter>().emit = false;
			}
			else
			{
				// Acceso se in mare veloce
				if(RigidBody.velocity.magnitude > 2f)
				{
					if(transform.position.y <= 0f)
					{
						goSplash.GetComponent<ParticleEmitter>().transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
						goSplash.GetComponent<ParticleEmitter>().emit = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing here; subclasses can override it.
	/// </summary>
	public virtual void alignCockpitAnimation(GameObject animatedModel)
	{
		
	}

	/// <summary>
	/// Prepares the object for replay: physics colliders are off, any joint is removed, the body is
	/// kinematic, and the model, gear, flaps, particles and audio are reset to the first frame.
	/// </summary>
	public override void InitReplay(ObjectFrame Frame)
	{
		// Collider off
		this.transform.Find("Colliders_Trigger").gameObject.SetActive(false);
		this.transform.Find("Colliders_Physic").gameObject.SetActive(false);

		// Metodo camera fisso
		replayCameraDynamicTarget = new ReplayCameraDynamicTarget();
		replayCameraDynamicTarget.target = transform;
		replayCameraDynamicTarget.velocity = Vector3.zero;

		// Setup default parameters
		ObjectFrameAircraft localFrame = Frame as ObjectFrameAircraft;

		// Rimuovo l'eventuale giunto presente sull'aereo
		if(this.transform.gameObject.GetComponent<Joint>() != null)
			Destroy(this.transform.gameObject.GetComponent<Joint>());

		// State, pose, engine power and gear state come from the first frame.
		Stato = localFrame.StatoAereo;

		transform.position = localFrame.Position;
		transform.eulerAngles = localFrame.EulerAngles;

		goEngineManager.setAveragePowerRequested(localFrame.Potenza);
		
		LandingGearState = localFrame.GearState;
		
		goWheelFront.GetComponent<Collider>().enabled = true;
		goWheelBack.GetComponent<Collider>().enabled = true;
		goWheelRight.GetComponent<Collider>().enabled = true;
		goWheelLeft.GetComponent<Collider>().enabled = true;

		goModel.SetActive(true);
		goModelDestroyed.SetActive(false);
		
		HookEnabled = false;

		if(goBurnSx != null)
			goBurnSx.SetActive(true);

		if(goBurnDx != null)
			goBurnDx.SetActive(true);

		// Unparent
		transform.parent = null;

		// Set kinematic true (stop violent rotation after an unpacking crash
		RigidBody.isKinematic = true;

		// Damage Gear
		damageManager.gear.isCurrentyDamaged = localFrame.GearBroken;

		if(localFrame != null)
		{
			// Gear clip names get a "_broke" suffix on the damaged side; a center fault changes
			// the "gear_f" clip.
			string nomeGearF = "gear_f";
			string nomeGearR = "gear_r";
			string nomeGearL = "gear_l";
			string nomeGearC = "gear_c";
			
			if(damageManager.gear.isCurrentyDamaged)
			{
                if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
					nomeGearR += "_broke";

                if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
					nomeGearL += "_broke";

                if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Center)
					nomeGearF += "_broke";
			}

			// Lowered states sample the gear clips at time 0 and raised states at clip end.
			switch(LandingGearState)
			{
				// Carrello in movimento - verso il basso o verso l'alto
				case eGearState.TODOWN:
				
				case eGearState.DOWN:
				case eGearState.UNLOCK:

					// Show ruote sicuro fuori movimento
					ShowLandingGears();

					// Animazioni active, clip sono gestite tramite play
					goModel.GetComponent<Animation>()[nomeGearF].clip.SampleAnimation(goModel, 0);
					goModel.GetComponent<Animation>()[nomeGearC].clip.SampleAnimation(goModel, 0);
					goModel.GetComponent<Animation>()[nomeGearR].clip.SampleAnimation(goModel, 0);
					goModel.GetComponent<Animation>()[nomeGearL].clip.SampleAnimation(goModel, 0);

					break;

				case eGearState.UP:
				
				case eGearState.TOUP:

					// Animazioni active, clip sono gestite tramite play
					goModel.GetComponent<Animation>()[nomeGearF].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[nomeGearF].clip.length);
					goModel.GetComponent<Animation>()[nomeGearC].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[nomeGearC].clip.length);
					goModel.GetComponent<Animation>()[nomeGearR].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[nomeGearR].clip.length);
					goModel.GetComponent<Animation>()[nomeGearL].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[nomeGearL].clip.length);

					// Nascondo le ruote
					HideLandingGears();

					break;
			}
			
			// Set valore flaps
			SetFlaps(localFrame.Flaps);

			// Animazione flaps come nel gioco normale
			if(targetFlapsPositionIndex > currenFlapsPositionIndex)
			{
				// The flap clip name joins the lower index then the higher. Example: 0→2 plays
				// "flaps02" forward, and 2→1 plays "flaps12" backward from its end. Speed ±1000
				// makes it jump almost at once, and the current index is then synced.
				lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
				goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
				goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1000;
				goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
			}
			else if(targetFlapsPositionIndex < currenFlapsPositionIndex)
			{
				lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;
				goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1f;
				goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1000f;
				goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
			}

			// Imposto flap index ad usati attuali per permettere corretto returno di una variazione
			currenFlapsPositionIndex = targetFlapsPositionIndex;
		}

		// Trails start off; only live flight and replayed axes turn them on.
		goWingDxTrailRenderer.GetComponent<TrailRenderer>().enabled = false;
		goWingSxTrailRenderer.GetComponent<TrailRenderer>().enabled = false;

		// Shadow on
		Level.ActiveLevel.Shadow.SetActive(true);

		// Make invisible the particle emitter
		foreach(ParticleEmitter pe in goExplosion.GetComponentsInChildren<ParticleEmitter>())
		{
			// "0" emit is not emitting
			pe.emit = false;
			// Particles are stopped and cleared on both the explosion and the aircraft's own
			// emitters.
			pe.ClearParticles();
		}

		foreach(ParticleEmitter pe in GetComponentsInChildren<ParticleEmitter>())
		{
			// "0" emit is not emitting
			pe.emit = false;
			pe.ClearParticles();
		}

		// Make invisible the Splash
		goSplash.GetComponent<ParticleEmitter>().emit = false;
		goSplash.GetComponent<ParticleEmitter>().ClearParticles();

		// Stop Audio
		goAudioCrash.GetComponent<AudioSource>().Stop();
		// Every sound is stopped at replay start.
		goAudioExplosion.GetComponent<AudioSource>().Stop();
		goAudioTurbina.GetComponent<AudioSource>().Stop();
		goAudioGear.GetComponent<AudioSource>().Stop();
		goAudioAlarm.GetComponent<AudioSource>().Stop();

		// Stop Flap Audio
		goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
		goAudioFlap_End.GetComponent<AudioSource>().Stop();
		goAudioFlap_Start.GetComponent<AudioSource>().Stop();

		// Stop Aux Audio
		fuelManager.fuelMoveAudio.Stop();

		// Reset audio states
		audioGearPlaying = false;
		// Clearing the flags keeps a later unpause from restarting sounds.
		audioExplosionPlaying = false;
		audioCrashPlaying = false;
	}

	public override ObjectFrame RecordReplayFrame()
	{
		ObjectFrameAircraft Frame = new ObjectFrameAircraft();

        // Pending events move into this frame and are cleared, so each event is recorded once.
        Frame.Events = PendingReplayEvents;
        PendingReplayEvents = string.Empty;

		// Save current state
		Frame.StatoAereo = Stato;

		// Stores power after the ice cut; replay feeds it to setAveragePowerRequested and to the
		// 0.9 flame check.
		Frame.Potenza = this.powerResult.powerFactor;

		// Airbrakes intensity
		Frame.Airbrake = AirBrake;

		Frame.AsseH = AsseH;
		Frame.AsseV = AsseV;

		Frame.Position = transform.position;
		Frame.EulerAngles = transform.eulerAngles;
		// Gear damage is stored only as a true/false flag, without which gear was involved.
		Frame.GearState = LandingGearState;

        // Non salvo il gear involved ma metto "true"/"false" a seconda se sia broken o meno
		Frame.GearBroken = damageManager.gear.isCurrentyDamaged;

		Frame.Flaps = Flaps;

		Frame.inversori = inversori;

		Frame.rudder = RudderValue;
		Frame.brokenRudder = damageManager.rudder.isCurrentyDamaged;

		// The position-based Velocity; replay uses its length as Velocita.
		Frame.Velocity = Velocity;

		Frame.defuelLeft = DefuelLeft;
		Frame.defuelRight = DefuelRight;

		Frame.OptionA = OptionA;
		Frame.OptionB = OptionB;

		Frame.OptionAState = OptionAState;
		Frame.OptionBState = OptionBState;

		// Return frame
		return Frame;
	}

	public void StopAudio()
	{
		// Stops only the fuel-transfer sound.
		fuelManager.fuelMoveAudio.Stop();
	}
}
