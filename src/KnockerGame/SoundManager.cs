using UnityEngine;

namespace KnockerGame
{
    public class SoundManager : InstanceManager<SoundManager>
    {
        public AudioClip[] zombieHitClips;
        public AudioClip[] hostageHitClips;

        public void PlayZombieHitSound()
        {
            var source = GetComponent<AudioSource>();
            source.PlayOneShot(zombieHitClips[Random.Range(0, zombieHitClips.Length)]);
        }

        /// <summary>
        /// A hostage hit also plays a zombie hit clip, layered under a hostage clip. Both clip
        /// arrays must be non-empty.
        /// </summary>
        public void PlayHostageHitSound()
        {
            PlayZombieHitSound();
            var source = GetComponent<AudioSource>();
            source.PlayOneShot(hostageHitClips[Random.Range(0, hostageHitClips.Length)]);
        }
    }
}
