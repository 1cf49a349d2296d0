// Stand-in for the Unity engine (UnityEngine): particles, trails, lines and wind zones - they keep what is set and
// know whether they emit; nothing is drawn. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }

    public class ParticleSystem : Component, IEngineTick
    {
        [Serializable]
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constant, constantMin, constantMax, curveMultiplier;
            public AnimationCurve curve;
            public MinMaxCurve(float constant) : this() { this.constant = constantMin = constantMax = constant; mode = ParticleSystemCurveMode.Constant; curveMultiplier = 1f; }
            public static implicit operator MinMaxCurve(float v) => new MinMaxCurve(v);
            public float Evaluate(float t) => mode == ParticleSystemCurveMode.Constant ? constant : mode == ParticleSystemCurveMode.TwoConstants ? (constantMin + constantMax) / 2 : curve != null ? curve.Evaluate(t) * curveMultiplier : constant;
        }

        float durationF = 5f, simSpeed = 1f, playTime, emitAcc;
        bool loopF = true, playOnAwakeF = true, emissionOn = true, playing, paused, emitting;
        int maxParticlesF = 1000, count;
        MinMaxCurve lifetimeC = 5f, rateC = 10f;

        public bool isPlaying => playing && !paused;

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
        public void Clear(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.count = 0; }
        public void Emit(int n) { count = Math.Min(maxParticlesF, count + Math.Max(0, n)); if (!playing) { playing = true; emitting = false; } }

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

    /// <summary>Legacy particle emitter: emit on/off and a particle count.</summary>
    public class ParticleEmitter : Component, IEngineTick
    {
        float acc;
        public bool enabled { get; set; } = true;
        public bool emit { get; set; } = true;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public int particleCount { get; private set; }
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
        public float endWidth { get; set; } = 1f;
    }

    public class WindZone : Component
    {
        public float windMain { get; set; } = 1f;
        public float windTurbulence { get; set; } = 1f;
    }
}
