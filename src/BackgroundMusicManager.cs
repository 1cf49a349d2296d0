using System.Collections;
using UnityEngine;

/// <summary>
/// Menu music: fades out the playing track and fades in the one asked for. Kept across scenes.
/// </summary>
public class BackgroundMusicManager : MonoBehaviour {

	public AudioClip[] musics;
	public float fadeTime = 1f;
	public float volume = 1f;
	public static int CurrentMusic = -1;

	static BackgroundMusicManager instance;
	AudioSource source;

	/// <summary>
	/// The radio messages' audio, switched in the settings ("AudioRadioEnabled" is "1" or "0").
	/// </summary>
	public static bool AudioRadioEnabled {
		get { return PlayerPrefs.GetString("AudioRadioEnabled", "1") == "1"; }
	}

	public static void FadeToMusic(int index) {
		if (instance == null) {
			GameObject go = new GameObject("BackgroundMusicManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<BackgroundMusicManager>();
		}
		if (CurrentMusic == index) return;
		CurrentMusic = index;
		instance.StopAllCoroutines();
		instance.StartCoroutine(instance.Fade(index));
	}

	void Awake() {
		source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
	}

	IEnumerator Fade(int index) {
		while (source.isPlaying && source.volume > 0f) {
			source.volume = Mathf.MoveTowards(source.volume, 0f, Time.deltaTime / fadeTime);
			yield return null;
		}
		source.clip = index < musics.Length ? musics[index] : Resources.Load<AudioClip>("Music/music" + index);
		source.Play();
		while (source.volume < volume) {
			source.volume = Mathf.MoveTowards(source.volume, volume, Time.deltaTime / fadeTime);
			yield return null;
		}
	}
}
