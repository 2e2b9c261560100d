/*
 * Destroys its object after the particle system's main duration, and unparents it after
 * delayDetach seconds while keeping its starting local scale.
 */
using UnityEngine;

public class AutoDetachParticle : MonoBehaviour
{
    ParticleSystem particle;
    Vector3 cacheScale;

    public float delayDetach;

    // Use this for initialization
    void Start()
    {
        particle = gameObject.GetComponent<ParticleSystem>();
        cacheScale = gameObject.transform.localScale;
        Destroy(gameObject, particle.main.duration);
        Invoke("DetachParticle", delayDetach);
    }

    void DetachParticle()
    {
        gameObject.transform.parent = null;
        // Unparenting keeps the world transform, which changes localScale under a scaled parent,
        // so the cached scale is put back.
        gameObject.transform.localScale = cacheScale;
    }

}
