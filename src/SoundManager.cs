/*
 * Wakes with one looping music source and one shared source for one-shot sounds, both set from the
 * saved volumes, then follows volume-change events until the object is destroyed. One-shot sounds
 * can overlap on the shared source. Each channel number gets its own source, made on first use and
 * reused after that, and a new clip on a channel stops the one it was playing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sounds at the saved volumes and follows volume changes. Channel
/// sounds replace whatever their channel was playing, so one channel never stacks clips.
/// </summary>
public class SoundManager : SingletonBehaviour<SoundManager>
{
    [Header("Clips")]
    public AudioClip menuMusic;
    public AudioClip soundButton;
    public AudioClip soundStar;

    private AudioSource musicSource;
    private AudioSource soundSource;
    private readonly Dictionary<int, AudioSource> channelSources = new Dictionary<int, AudioSource>();

    /// <summary>
    /// The saved sound volume is kept here because channel sources take their volume only when a
    /// clip starts.
    /// </summary>
    private float soundVolume;

    protected override void Awake()
    {
        base.Awake();
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        // Read once here; later changes arrive through OnMusicVolumeChange.
        musicSource.volume = PlayerPrefsManager.GetMusicVolume();
        soundSource = gameObject.AddComponent<AudioSource>();
        soundVolume = PlayerPrefsManager.GetSoundVolume();
        soundSource.volume = soundVolume;

        EventManager.Instance.AddListener<OnMusicVolumeChange>(OnMusicVolumeChange);
        EventManager.Instance.AddListener<OnSoundVolumeChange>(OnSoundVolumeChange);
    }

    private void OnDestroy()
    {
        // Removing the listeners stops the event manager from calling handlers on a destroyed
        // manager.
        EventManager.Instance.RemoveListener<OnMusicVolumeChange>(OnMusicVolumeChange);
        EventManager.Instance.RemoveListener<OnSoundVolumeChange>(OnSoundVolumeChange);
    }

    private void OnMusicVolumeChange(OnMusicVolumeChange eventParams)
    {
        musicSource.volume = eventParams.currentVolume;
    }

    /// <summary>
    /// Applies to the next sounds; a channel clip already playing keeps its volume.
    /// </summary>
    private void OnSoundVolumeChange(OnSoundVolumeChange eventParams)
    {
        soundVolume = eventParams.currentVolume;
        soundSource.volume = soundVolume;
    }

    public void PlayMenuMusic()
    {
        musicSource.clip = menuMusic;
        musicSource.Play();
    }

    public void PlaySound(AudioClip clip, float volumeScale = 1f)
    {
        // volumeScale multiplies the shared source's current volume for this clip only.
        soundSource.PlayOneShot(clip, volumeScale);
    }

    public void PlaySoundButton()
    {
        PlaySound(soundButton);
    }

    public void PlaySoundStar()
    {
        PlaySound(soundStar);
    }

    public void PlayChannelSound(int channel, AudioClip clip, float volumeScale = 1f)
    {
        AudioSource source;
        if (!channelSources.TryGetValue(channel, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            channelSources[channel] = source;
        }
        source.Stop();
        source.clip = clip;
        // Fixed at play time, for example a saved 0.8 times a scale of 0.5 gives 0.4.
        source.volume = soundVolume * volumeScale;
        source.Play();
    }
}
