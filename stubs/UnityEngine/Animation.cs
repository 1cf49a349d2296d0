// Stand-in for the Unity engine (UnityEngine): legacy Animation with named states that keep time, speed and weight
// (a state asked for by name is made on first ask: the clips are missing art), AnimationClip. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public class AnimationClip : Object
    {
        public AnimationClip() { name = ""; }
        public float length { get; set; } = 1f;
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class AnimationState
    {
        internal Animation owner;
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length => clip != null ? clip.length : 1f;
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }

        internal void Advance(float dt)
        {
            if (!enabled) return;
            time += dt * speed;
            float len = length;
            WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode;
            switch (mode)
            {
                case WrapMode.Loop: if (len > 0) time = Mathf.Repeat(time, len); break;
                case WrapMode.PingPong: if (len > 0 && (time > len || time < 0)) { speed = -speed; time = Mathf.Clamp(time, 0, len); } break;
                case WrapMode.ClampForever: time = Mathf.Clamp(time, 0, len); break;
                default:
                    // Once: the state ends at either end and rewinds
                    if (time >= len && speed > 0 || time <= 0 && speed < 0) { enabled = false; time = 0f; weight = 0f; }
                    break;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable, IEngineTick
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        /// <summary>The state of that name; a missing one is made (one second long) as the clip is missing art.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                AnimationState s = states.FirstOrDefault(x => x.name == name);
                if (s == null) { s = new AnimationState { owner = this, name = name, clip = new AnimationClip { name = name } }; states.Add(s); }
                return s;
            }
        }
        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();

        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; o.weight = 0f; }
            s.enabled = true; s.weight = 1f;
            return true;
        }
        public void Blend(string animation) => Blend(animation, 1f, 0.3f);
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = this[animation];
            if (s == null) return;
            s.enabled = true; s.weight = targetWeight;
        }
        public bool IsPlaying(string name) => states.Any(s => s.name == name && s.enabled);

        internal override void EngineEnable() { if (playAutomatically && clip != null) Play(clip.name); }
        internal override void OnCloned()
        {
            states = states.Select(s => new AnimationState { owner = this, name = s.name, clip = s.clip, enabled = s.enabled, time = s.time, speed = s.speed, weight = s.weight, layer = s.layer, wrapMode = s.wrapMode, blendMode = s.blendMode }).ToList();
        }
        void IEngineTick.Tick(float dt) { foreach (AnimationState s in states.ToArray()) s.Advance(dt); }
    }
}
