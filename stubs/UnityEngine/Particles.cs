// Stand-in for Unity's ParticleSystem (UnityEngine), not the real engine. Nothing is drawn or simulated: Play/Stop/IsAlive follow
// main.duration (+ startLifetime) in game time; the modules are data (structs that write through to their system, as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct MinMaxCurve
    {
        public float constantMin, constantMax;
        public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
        public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }
        public float constant { get => constantMax; set { constantMax = constantMin = value; } }
        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    public class ParticleSystem : Component
    {
        // data (copied by Instantiate)
        float duration = 5f, shapeRadius = 1f;
        bool looping = true, playOnAwake = true, emissionEnabled = true;
        int maxParticles = 1000;
        MinMaxCurve startLifetime = 5f, rateOverTime = 10f;

        // run state
        [NonSerialized] bool playing, paused;
        [NonSerialized] double playStart, emitEnd = double.NegativeInfinity, aliveEnd = double.NegativeInfinity;
        [NonSerialized] readonly List<(Particle p, double born)> emitted = new List<(Particle, double)>();

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get => ps.duration; set => ps.duration = value; }
            public bool loop { get => ps.looping; set => ps.looping = value; }
            public bool playOnAwake { get => ps.playOnAwake; set => ps.playOnAwake = value; }
            public int maxParticles { get => ps.maxParticles; set => ps.maxParticles = value; }
            public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => ps.rateOverTime; set => ps.rateOverTime = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public float radius { get => ps.shapeRadius; set => ps.shapeRadius = value; }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public float remainingLifetime { get; set; }
        }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);

        static double Now => Time.timeD;
        float MaxLifetime => Math.Max(startLifetime.constantMin, startLifetime.constantMax);

        public bool isPlaying => playing && !paused && Now < aliveEnd;
        public bool isPaused => paused;
        /// <summary>Particles Emit()ed and still alive, plus those the emission rate has made within their lifetime.</summary>
        public int particleCount
        {
            get
            {
                emitted.RemoveAll(e => Now - e.born >= e.p.remainingLifetime);
                int n = emitted.Count;
                if (isPlaying && emissionEnabled)
                {
                    double from = Math.Max(playStart, Now - MaxLifetime), to = Math.Min(Now, emitEnd);
                    // Only the rate's upper bound (constantMax) is used, where Unity picks a rate
                    // between min and max.
                    if (to > from) n += (int)((to - from) * rateOverTime.constantMax);
                }
                return Math.Min(n, maxParticles);
            }
        }

        internal override void OnActivatedInternal() { if (playOnAwake) Play(false); }
        internal override void OnDeactivatedInternal() { playing = paused = false; emitted.Clear(); aliveEnd = emitEnd = Now; }

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.paused) { ps.paused = false; continue; }
                if (ps.playing && Now < ps.emitEnd) continue;
                ps.playing = true;
                ps.playStart = Now;
                ps.emitEnd = ps.looping ? double.PositiveInfinity : Now + ps.duration;
                ps.aliveEnd = ps.emitEnd + ps.MaxLifetime;
            }
        }
        /// <summary>Stops emitting; live particles run out their lifetime.</summary>
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (Now < ps.emitEnd) { ps.emitEnd = Now; ps.aliveEnd = Math.Min(ps.aliveEnd, Now + ps.MaxLifetime); }
                ps.playing = ps.paused = false;
            }
        }
        public void Pause() { foreach (ParticleSystem ps in Systems(true)) if (ps.isPlaying) ps.paused = true; }
        public void Clear() { foreach (ParticleSystem ps in Systems(true)) { ps.emitted.Clear(); if (!ps.playing) ps.aliveEnd = Now; } }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                if (Now < ps.aliveEnd || ps.particleCount > 0) return true;
            return false;
        }
        public void Emit(int count)
        {
            // Every particle gets startLifetime.constantMax as its lifetime, where Unity picks one
            // between min and max.
            for (int i = 0; i < count && emitted.Count < maxParticles; i++)
                emitted.Add((new Particle { position = transform.position, remainingLifetime = startLifetime.constantMax }, Now));
        }
        public int GetParticles(Particle[] particles)
        {
            emitted.RemoveAll(e => Now - e.born >= e.p.remainingLifetime);
            int n = Math.Min(particles.Length, emitted.Count);
            // Only particles from Emit or SetParticles are returned, not those counted from the
            // emission rate, so the result can fall short of particleCount; Unity returns every
            // live particle.
            for (int i = 0; i < n; i++) { Particle p = emitted[i].p; p.remainingLifetime -= (float)(Now - emitted[i].born); particles[i] = p; }
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            emitted.Clear();
            for (int i = 0; i < size && i < particles.Length; i++) if (particles[i].remainingLifetime > 0) emitted.Add((particles[i], Now));
        }
    }
}
