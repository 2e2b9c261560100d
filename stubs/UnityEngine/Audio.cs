// Stand-in for Unity's audio (UnityEngine: AudioSource, AudioClip, AudioListener), not the real engine. No sound: plays are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named clip with a length (builders create them with AudioClip.Create).</summary>
    public sealed class AudioClip : Object
    {
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public int channels { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip started by Play/PlayOneShot (PlayOneShot included), in order.</summary>
        [NonSerialized] public List<AudioClip> Played = new List<AudioClip>();
        [NonSerialized] double playStart = -1;
        [NonSerialized] bool paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool ignoreListenerPause { get; set; }
        public bool isPlaying => !paused && playStart >= 0 && (loop || clip == null || Time.unscaledTimeD < playStart + clip.length / Math.Max(pitch, 0.01f));
        public float time { get => playStart < 0 ? 0f : (float)(Time.unscaledTimeD - playStart); set { } }

        public void Play() { paused = false; playStart = Time.unscaledTimeD; if (clip != null) Played.Add(clip); }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Played.Add(clip); }
        public void Stop() { playStart = -1; paused = false; }
        public void Pause() { if (isPlaying) paused = true; }
        public void UnPause() => paused = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
        internal override void OnActivatedInternal() { if (playOnAwake && clip != null && enabled) Play(); }
        internal override void OnDeactivatedInternal() => Stop();
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
