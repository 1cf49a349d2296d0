// Stand-in for the Unity engine (UnityEngine): audio - sources keep their settings and know what they play and for how long; nothing sounds. Not Unity's code.
using System;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{

    public class AudioClip : Object
    {
        AudioClip() { }
        /// <summary>Stand-in only: a silent clip of that name and length in seconds.</summary>
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = Math.Max(0f, length); samples = (int)(this.length * frequency); }
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        /// <summary>A missing clip's placeholder: one second of silence.</summary>
        internal static AudioClip Blank(string name) => Create(name, 44100, 1, 44100, false);
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
        internal static void ResetState() { volume = 1f; pause = false; }
    }

    public class AudioSource : Behaviour, IEngineTick, IScreenText
    {
        bool playing, paused;
        float oneShotsUntil = -1f;
        public AudioClip clip { get; set; }
        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        float vol = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public bool ignoreListenerPause { get; set; }
        public bool isPlaying => playing && !paused || oneShotsUntil > Time.time;
        /// <summary>Stand-in only: the clips given to PlayOneShot, newest last.</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();
        /// <summary>The dump shows the sound cues played (one-shots), as a person would hear them.</summary>
        public string ScreenText => OneShots.Count == 0 ? null : "played " + string.Join(",", OneShots.Select(c => c.name));

        public void Play() { if (clip == null) return; if (!paused) time = 0f; playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; time = 0f; oneShotsUntil = -1f; }
        public void Pause() { if (playing) paused = true; }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            OneShots.Add(c);
            oneShotsUntil = Math.Max(oneShotsUntil, Time.time + c.length / Math.Max(0.01f, Math.Abs(pitch)));
        }

        internal override void PlaceholderDefaults() { playOnAwake = false; if (clip == null) clip = AudioClip.Blank(name); }
        internal override void EngineEnable() { if (playOnAwake && !playing) Play(); }
        internal override void EngineDisable() { Stop(); }
        void IEngineTick.Tick(float dt)
        {
            if (!playing || paused || AudioListener.pause && !ignoreListenerPause) return;
            if (clip == null) { playing = false; return; }
            time += dt * pitch;
            float len = clip.length;
            if (len <= 0f) { if (!loop) { playing = false; time = 0f; } return; }
            if (time >= len || time < 0f)
            {
                if (loop) time = Mathf.Repeat(time, len);
                else { playing = false; time = 0f; }
            }
        }
    }
}
