// Stand-in for the Unity engine (UnityEngine): AnimationCurve (linear between keys), Keyframe, Gradient (white). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> k = new List<Keyframe>();
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { k = (keys ?? new Keyframe[0]).OrderBy(x => x.time).ToList(); }
        public float Evaluate(float t)
        {
            if (k.Count == 0) return 0f;
            if (t <= k[0].time) return k[0].value;
            if (t >= k[k.Count - 1].time) return k[k.Count - 1].value;
            for (int i = 1; i < k.Count; i++)
                if (t <= k[i].time)
                {
                    float span = k[i].time - k[i - 1].time;
                    return span <= 0 ? k[i].value : Mathf.LerpUnclamped(k[i - 1].value, k[i].value, (t - k[i - 1].time) / span);
                }
            return k[k.Count - 1].value;
        }
    }

    /// <summary>Unity's default gradient, white throughout (the game's keys are missing art).</summary>
    [Serializable]
    public class Gradient
    {
        public Color Evaluate(float t) => Color.white;
    }
}
