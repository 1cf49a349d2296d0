// Stand-in for the Unity engine (UnityEngine): legacy Animation with named states that keep time and speed
// (a state asked for by name is made on first ask: the clips are missing art), AnimationClip. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip() { name = ""; }
        public float length { get; set; } = 1f;
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float length => clip != null ? clip.length : 1f;
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }

        internal void Advance(float dt)
        {
            if (!enabled) return;
            time += dt * speed;
            float len = length;
            // the state plays once: it ends at either end and rewinds
            if (time >= len && speed > 0 || time <= 0 && speed < 0) { enabled = false; time = 0f; }
        }
    }

    public class Animation : Behaviour, IEngineTick
    {
        List<AnimationState> states = new List<AnimationState>();

        /// <summary>The state of that name; a missing one is made (one second long) as the clip is missing art.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                AnimationState s = states.FirstOrDefault(x => x.name == name);
                if (s == null) { s = new AnimationState { name = name, clip = new AnimationClip { name = name } }; states.Add(s); }
                return s;
            }
        }

        public void Blend(string animation) => Blend(animation, 1f, 0.3f);
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = this[animation];
            if (s == null) return;
            s.enabled = true;
        }
        public bool IsPlaying(string name) => states.Any(s => s.name == name && s.enabled);

        internal override void OnCloned()
        {
            states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, enabled = s.enabled, time = s.time, speed = s.speed }).ToList();
        }
        void IEngineTick.Tick(float dt) { foreach (AnimationState s in states.ToArray()) s.Advance(dt); }
    }
}
