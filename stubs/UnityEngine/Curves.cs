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
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0; }
        public int tangentMode;
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> k = new List<Keyframe>();
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe[] keys { get { return k.ToArray(); } set { k = (value ?? new Keyframe[0]).OrderBy(x => x.time).ToList(); } }
        public int length => k.Count;
        public Keyframe this[int index] => k[index];
        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;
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
        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
        public int AddKey(Keyframe key)
        {
            if (k.Any(x => x.time == key.time)) return -1;
            k.Add(key); k = k.OrderBy(x => x.time).ToList();
            return k.IndexOf(key);
        }
        public int MoveKey(int index, Keyframe key) { k.RemoveAt(index); return AddKey(key); }
        public void RemoveKey(int index) => k.RemoveAt(index);
        public void SmoothTangents(int index, float weight) { }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => Linear(t0, v0, t1, v1);
        public static AnimationCurve Constant(float t0, float t1, float v) => Linear(t0, v, t1, v);
    }

    [Serializable] public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color c, float t) { color = c; time = t; } }
    [Serializable] public struct GradientAlphaKey { public float alpha, time; public GradientAlphaKey(float a, float t) { alpha = a; time = t; } }
    public enum GradientMode { Blend = 0, Fixed = 1 }

    [Serializable]
    public class Gradient
    {
        GradientColorKey[] ck = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] ak = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public GradientColorKey[] colorKeys { get { return (GradientColorKey[])ck.Clone(); } set { ck = (value ?? new GradientColorKey[0]).OrderBy(x => x.time).ToArray(); } }
        public GradientAlphaKey[] alphaKeys { get { return (GradientAlphaKey[])ak.Clone(); } set { ak = (value ?? new GradientAlphaKey[0]).OrderBy(x => x.time).ToArray(); } }
        public GradientMode mode { get; set; }
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }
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
