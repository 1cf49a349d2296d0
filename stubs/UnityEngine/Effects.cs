// Stand-in for the Unity engine (UnityEngine): particles, trails, lines and wind zones - they keep what is set and
// know whether they emit; nothing is drawn. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum WindZoneMode { Directional = 0, Spherical = 1 }
    public enum LineAlignment { View = 0, TransformZ = 1 }

    public class ParticleSystem : Component, IEngineTick
    {
        [Serializable]
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constant, constantMin, constantMax, curveMultiplier;
            public AnimationCurve curve, curveMin, curveMax;
            public MinMaxCurve(float constant) : this() { this.constant = constantMin = constantMax = constant; mode = ParticleSystemCurveMode.Constant; curveMultiplier = 1f; }
            public MinMaxCurve(float min, float max) : this() { constantMin = min; constantMax = max; constant = max; mode = ParticleSystemCurveMode.TwoConstants; curveMultiplier = 1f; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { curveMultiplier = multiplier; this.curve = curve; mode = ParticleSystemCurveMode.Curve; }
            public static implicit operator MinMaxCurve(float v) => new MinMaxCurve(v);
            public float Evaluate(float t) => mode == ParticleSystemCurveMode.Constant ? constant : mode == ParticleSystemCurveMode.TwoConstants ? (constantMin + constantMax) / 2 : curve != null ? curve.Evaluate(t) * curveMultiplier : constant;
        }
        [Serializable]
        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color color, colorMin, colorMax;
            public Gradient gradient, gradientMin, gradientMax;
            public MinMaxGradient(Color c) : this() { color = colorMin = colorMax = c; mode = ParticleSystemGradientMode.Color; }
            public MinMaxGradient(Gradient g) : this() { gradient = g; mode = ParticleSystemGradientMode.Gradient; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
            public static implicit operator MinMaxGradient(Gradient g) => new MinMaxGradient(g);
        }
        public struct Burst { public float time; public short minCount, maxCount; public Burst(float time, short count) { this.time = time; minCount = maxCount = count; } }

        // Modules are views on their system, as in Unity: setting through a copy changes the system.
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float duration { get { return ps.durationF; } set { ps.durationF = value; } }
            public bool loop { get { return ps.loopF; } set { ps.loopF = value; } }
            public bool playOnAwake { get { return ps.playOnAwakeF; } set { ps.playOnAwakeF = value; } }
            public MinMaxCurve startLifetime { get { return ps.lifetimeC; } set { ps.lifetimeC = value; } }
            public MinMaxCurve startSpeed { get { return ps.speedC; } set { ps.speedC = value; } }
            public MinMaxCurve startSize { get { return ps.sizeC; } set { ps.sizeC = value; } }
            public MinMaxCurve startRotation { get; set; }
            public MinMaxCurve startDelay { get; set; }
            public MinMaxCurve gravityModifier { get; set; }
            public MinMaxGradient startColor { get { return ps.colorG; } set { ps.colorG = value; } }
            public int maxParticles { get { return ps.maxParticlesF; } set { ps.maxParticlesF = value; } }
            public float simulationSpeed { get { return ps.simSpeed; } set { ps.simSpeed = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return ps.space; } set { ps.space = value; } }
            public bool prewarm { get; set; }
        }
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get { return ps.emissionOn; } set { ps.emissionOn = value; } }
            public MinMaxCurve rateOverTime { get { return ps.rateC; } set { ps.rateC = value; } }
            public float rateOverTimeMultiplier { get { return ps.rateC.constant; } set { ps.rateC = value; } }
            public MinMaxCurve rateOverDistance { get; set; }
            [Obsolete] public MinMaxCurve rate { get { return rateOverTime; } set { rateOverTime = value; } }
            public int burstCount => 0;
            public void SetBursts(Burst[] bursts) { }
        }

        float durationF = 5f, simSpeed = 1f, playTime, emitAcc;
        bool loopF = true, playOnAwakeF = true, emissionOn = true, playing, paused, emitting;
        int maxParticlesF = 1000, count;
        MinMaxCurve lifetimeC = 5f, speedC = 5f, sizeC = 1f, rateC = 10f;
        MinMaxGradient colorG = Color.white;
        ParticleSystemSimulationSpace space;

        public MainModule main => new MainModule { ps = this };
        public EmissionModule emission => new EmissionModule { ps = this };
        public bool isPlaying => playing && !paused;
        public bool isEmitting => playing && emitting && !paused;
        public bool isStopped => !playing && !paused;
        public bool isPaused => paused;
        public int particleCount => count;
        public float time { get { return playTime; } set { playTime = value; } }
        public uint randomSeed { get; set; }
        public bool useAutoRandomSeed { get; set; } = true;
        // older direct properties
        [Obsolete] public float startSpeed { get { return speedC.constant; } set { speedC = value; } }
        [Obsolete] public float startSize { get { return sizeC.constant; } set { sizeC = value; } }
        [Obsolete] public float startLifetime { get { return lifetimeC.constant; } set { lifetimeC = value; } }
        [Obsolete] public Color startColor { get { return colorG.color; } set { colorG = value; } }
        [Obsolete] public float emissionRate { get { return rateC.constant; } set { rateC = value; } }
        [Obsolete] public bool enableEmission { get { return emissionOn; } set { emissionOn = value; } }
        [Obsolete] public bool loop { get { return loopF; } set { loopF = value; } }
        [Obsolete] public bool playOnAwake { get { return playOnAwakeF; } set { playOnAwakeF = value; } }
        [Obsolete] public float duration => durationF;
        [Obsolete] public int maxParticles { get { return maxParticlesF; } set { maxParticlesF = value; } }
        [Obsolete] public float playbackSpeed { get { return simSpeed; } set { simSpeed = value; } }
        [Obsolete] public ParticleSystemSimulationSpace simulationSpace { get { return space; } set { space = value; } }

        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { if (!p.paused) p.playTime = 0f; p.playing = true; p.emitting = true; p.paused = false; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior behavior)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
                p.emitting = false; p.paused = false;
                if (behavior == ParticleSystemStopBehavior.StopEmittingAndClear || p.count == 0) { p.playing = false; p.count = 0; }
            }
        }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) if (p.playing) p.paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.count = 0; }
        public void Emit(int n) { count = Math.Min(maxParticlesF, count + Math.Max(0, n)); if (!playing) { playing = true; emitting = false; } }
        public void Simulate(float t, bool withChildren = true, bool restart = true) { foreach (ParticleSystem p in Family(withChildren)) { if (restart) p.playTime = 0f; p.Advance(t); } }
        public bool IsAlive(bool withChildren = true) => Family(withChildren).Any(p => p.playing || p.count > 0);

        internal override void EngineAwake() { if (playOnAwakeF) Play(false); }
        void IEngineTick.Tick(float dt) { if (playing && !paused) Advance(dt * simSpeed); }
        void Advance(float dt)
        {
            playTime += dt;
            float life = Math.Max(0.01f, lifetimeC.Evaluate(0f));
            if (emitting && emissionOn) { emitAcc += rateC.Evaluate(playTime / Math.Max(0.01f, durationF)) * dt; int n = (int)emitAcc; emitAcc -= n; count = Math.Min(maxParticlesF, count + n); }
            count = Math.Max(0, count - (int)Math.Ceiling(count * dt / life));   // particles age out
            if (!loopF && playTime >= durationF) emitting = false;
            if (!emitting && count == 0) playing = false;
        }
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
        public Vector3 velocity { get; set; }
        public float energy { get; set; }
        public float size { get; set; }
        public Color color { get; set; }
    }

    /// <summary>Legacy particle emitter: emit on/off and a particle count.</summary>
    public class ParticleEmitter : Component, IEngineTick
    {
        float acc;
        public bool enabled { get; set; } = true;
        public bool emit { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public float emitterVelocityScale { get; set; } = 0.05f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
        public bool useWorldSpace { get; set; }
        public bool rndRotation { get; set; }
        public int particleCount { get; private set; }
        public Particle[] particles { get { return new Particle[particleCount]; } set { particleCount = value?.Length ?? 0; } }
        public void Emit() => Emit((int)((minEmission + maxEmission) / 2));
        public void Emit(int count) { particleCount += Math.Max(0, count); }
        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { particleCount++; }
        public void ClearParticles() { particleCount = 0; }
        void IEngineTick.Tick(float dt)
        {
            if (!enabled) return;
            float life = Math.Max(0.01f, (minEnergy + maxEnergy) / 2);
            if (emit) { acc += (minEmission + maxEmission) / 2 * dt; int n = (int)acc; acc -= n; particleCount += n; }
            particleCount = Math.Max(0, particleCount - (int)Math.Ceiling(particleCount * dt / life));
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; } = AnimationCurve.Linear(0, 1, 1, 1);
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; } = new Gradient();
        public float minVertexDistance { get; set; } = 0.1f;
        public bool autodestruct { get; set; }
        public bool emitting { get; set; } = true;
        public int positionCount => 0;
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; } = AnimationCurve.Linear(0, 1, 1, 1);
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; } = new Gradient();
        public LineAlignment alignment { get; set; }
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, Math.Max(0, value)); } }
        [Obsolete] public int numPositions { get { return positionCount; } set { positionCount = value; } }
        [Obsolete] public void SetVertexCount(int count) => positionCount = count;
        [Obsolete] public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        [Obsolete] public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetPosition(int index, Vector3 p) { if (index >= 0 && index < points.Length) points[index] = p; }
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] ps) { points = (Vector3[])ps.Clone(); }
        public int GetPositions(Vector3[] ps) { int n = Math.Min(ps.Length, points.Length); Array.Copy(points, ps, n); return n; }
        internal override void OnCloned() { base.OnCloned(); points = (Vector3[])points.Clone(); }
    }

    public class WindZone : Component
    {
        public WindZoneMode mode { get; set; }
        public float radius { get; set; } = 20f;
        public float windMain { get; set; } = 1f;
        public float windTurbulence { get; set; } = 1f;
        public float windPulseMagnitude { get; set; } = 0.5f;
        public float windPulseFrequency { get; set; } = 0.01f;
    }
}
