using UnityEngine;

/// <summary>
/// The master alarm of the cockpit: checks the alarms each frame, lights when any is on and, while
/// the alarm music is enabled, sounds it.
/// </summary>
public class GUI_Alarm_Manager : MonoBehaviour
{
	public static GUI_Alarm_Manager instance;

	public const int ALR_STALL = 0;
	public const int ALR_AIRBRAKE = 1;

	public bool isAlarmOn;
	public bool alarmMusicEnabled = true;

	private bool[] alarms = new bool[2];
	private AudioSource alarmAudio;

	private void Awake()
	{
		instance = this;
		alarmAudio = GetComponent<AudioSource>();
		if (alarmAudio == null)
		{
			alarmAudio = gameObject.AddComponent<AudioSource>();
		}
		alarmAudio.loop = true;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	private void Update()
	{
		if (Level.ActiveLevel == null || Level.ActiveLevel.ActiveAircraft == null)
		{
			return;
		}
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;

		alarms[ALR_STALL] = aircraft.Stallo;
		// The airbrake alarm: the pilot asks for the airbrake and it does not answer.
		alarms[ALR_AIRBRAKE] = aircraft.damageManager.airBrake.isCurrentyDamaged && InputManager.ActiveInputManager.Airbrake > 0f;

		isAlarmOn = false;
		for (int i = 0; i < alarms.Length; i++)
		{
			isAlarmOn |= alarms[i];
		}

		bool sound = isAlarmOn && alarmMusicEnabled && Master.GameState == eGameState.PLAYING;
		if (sound && !alarmAudio.isPlaying)
		{
			alarmAudio.Play();
		}
		else if (!sound && alarmAudio.isPlaying)
		{
			alarmAudio.Stop();
		}
	}

	public bool isInAlarm(int alarm)
	{
		return alarms[alarm];
	}
}
