// Stand-in for the Unity engine (UnityEngine): particles, trails and wind zones - they keep what is set and
// know whether they emit; nothing is drawn. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component, IEngineTick
    {
        float durationF = 5f, simSpeed = 1f, playTime, emitAcc, lifetimeF = 5f, rateF = 10f;
        bool loopF = true, playOnAwakeF = true, emissionOn = true, playing, paused, emitting;
        int maxParticlesF = 1000, count;

        public bool isPlaying => playing && !paused;

        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { if (!p.paused) p.playTime = 0f; p.playing = true; p.emitting = true; p.paused = false; } }
        public void Stop()
        {
            foreach (ParticleSystem p in Family(true))
            {
                p.emitting = false; p.paused = false;
                if (p.count == 0) p.playing = false;
            }
        }
        public void Clear(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.count = 0; }
        public void Emit(int n) { count = Math.Min(maxParticlesF, count + Math.Max(0, n)); if (!playing) { playing = true; emitting = false; } }

        internal override void EngineAwake() { if (playOnAwakeF) Play(false); }
        void IEngineTick.Tick(float dt) { if (playing && !paused) Advance(dt * simSpeed); }
        void Advance(float dt)
        {
            playTime += dt;
            float life = Math.Max(0.01f, lifetimeF);
            if (emitting && emissionOn) { emitAcc += rateF * dt; int n = (int)emitAcc; emitAcc -= n; count = Math.Min(maxParticlesF, count + n); }
            // Particles leave in proportion to their count, at least one per tick while any remain
            // and time passes (100 particles, dt 0.02, lifetime 5: ceil(0.4) = 1 goes), not each
            // one after its own lifetime as in Unity.
            count = Math.Max(0, count - (int)Math.Ceiling(count * dt / life));   // particles age out
            if (!loopF && playTime >= durationF) emitting = false;
            if (!emitting && count == 0) playing = false;
        }
    }

    /// <summary>Legacy particle emitter: emit on/off.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        /// <summary>
        /// Does nothing in this stub; Unity's legacy ParticleEmitter.ClearParticles removes all of
        /// the emitter's particles.
        /// </summary>
        public void ClearParticles() { }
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
