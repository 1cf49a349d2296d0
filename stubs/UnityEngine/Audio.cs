// Stand-in for the Unity engine (UnityEngine): audio - sources keep their settings and know what they play and for how long; nothing sounds. Not Unity's code.
using System;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{

    public class AudioClip : Object
    {
        /// <summary>Stand-in only: a silent clip of that name and length in seconds.</summary>
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = Math.Max(0f, length); }
        public float length { get; private set; }
        /// <summary>A missing clip's placeholder: one second of silence.</summary>
        internal static AudioClip Blank(string name) => new AudioClip(name);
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
        public bool isPlaying => playing && !paused || oneShotsUntil > Time.time;
        /// <summary>Stand-in only: the clips given to PlayOneShot, newest last.</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();
        /// <summary>The dump shows the sound cues played (one-shots), as a person would hear them.</summary>
        public string ScreenText => OneShots.Count == 0 ? null : "played " + string.Join(",", OneShots.Select(c => c.name));

        public void Play() { if (clip == null) return; if (!paused) time = 0f; playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; time = 0f; oneShotsUntil = -1f; }
        public void Pause() { if (playing) paused = true; }
        public void PlayOneShot(AudioClip c)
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
            if (!playing || paused) return;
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
