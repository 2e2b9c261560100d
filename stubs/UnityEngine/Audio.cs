// Stand-in for Unity's audio (UnityEngine: AudioSource, AudioClip), not the real engine. No sound: plays are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named clip with a length (builders make them with AudioClip.Create).</summary>
    public sealed class AudioClip : Object
    {
        int samples, frequency;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip started by Play or PlayOneShot, in order.</summary>
        [NonSerialized] public List<AudioClip> Played = new List<AudioClip>();
        [NonSerialized] double playStart = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>From Play until Stop, or until the clip's length has passed (unscaled time) when not looping.</summary>
        public bool isPlaying => playStart >= 0 && (loop || clip == null || Time.unscaledTimeD < playStart + clip.length / Math.Max(pitch, 0.01f));

        public void Play() { playStart = Time.unscaledTimeD; if (clip != null) Played.Add(clip); }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Played.Add(clip); }
        public void Stop() => playStart = -1;
        internal override void OnDeactivatedInternal() => Stop();
    }
}
