// Stand-in for the Unity engine (UnityEngine): AnimationCurve (linear between keys), Keyframe, Gradient. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; tangentMode = 0; }
        public int tangentMode;
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> k = new List<Keyframe>();
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe[] keys { get { return k.ToArray(); } set { k = (value ?? new Keyframe[0]).OrderBy(x => x.time).ToList(); } }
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

    [Serializable] public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color c, float t) { color = c; time = t; } }
    [Serializable] public struct GradientAlphaKey { public float alpha, time; public GradientAlphaKey(float a, float t) { alpha = a; time = t; } }
    public enum GradientMode { Blend = 0, Fixed = 1 }

    [Serializable]
    public class Gradient
    {
        GradientColorKey[] ck = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] ak = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public GradientMode mode { get; set; }
        public Color Evaluate(float t)
        {
            Color c = Color.white;
            if (ck.Length > 0) c = Pick(ck.Select(x => x.time).ToArray(), i => (Vector4)ck[i].color, t);
            if (ak.Length > 0) c.a = Pick(ak.Select(x => x.time).ToArray(), i => new Vector4(ak[i].alpha, 0, 0, 0), t).x;
            return c;
        }
        Vector4 Pick(float[] times, Func<int, Vector4> at, float t)
        {
            if (t <= times[0]) return at(0);
            for (int i = 1; i < times.Length; i++)
                if (t <= times[i])
                {
                    if (mode == GradientMode.Fixed) return at(i);
                    float span = times[i] - times[i - 1];
                    return span <= 0 ? at(i) : Vector4.Lerp(at(i - 1), at(i), (t - times[i - 1]) / span);
                }
            return at(times.Length - 1);
        }
    }
}
