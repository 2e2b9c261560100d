/*
 * Wraps the ParticleSystem on the same GameObject. Awake caches it and its main and shape modules,
 * so the setters and play or stop calls need Awake to have run. StartAutoHide polls every 0.25
 * seconds and passes the object to SpawnerManager once the system is no longer alive.
 */
using System.Collections;
using UnityEngine;

public class ParticleExtension : MonoBehaviour
{
    protected ParticleSystem particle;
    /// <summary>
    /// Module structs forward writes to the live particle system, so setting properties on these
    /// cached copies changes it.
    /// </summary>
    protected ParticleSystem.ShapeModule particleShape;
    protected ParticleSystem.MainModule particleMain;

    protected void Awake()
    {
        particle = gameObject.GetComponent<ParticleSystem>();
        particleShape = particle.shape;
        particleMain = particle.main;
    }

    public virtual void SetActiveParticle(bool enable)
    {
        if (enable)
        {
            particle.Play();
        }
        else
        {
            particle.Stop();
        }
    }

    public void SetParticleDuration(float amount)
    {
        particleMain.duration = amount;
    }

    public void SetParticleStartLifeTime(float amount)
    {
        particleMain.startLifetime = amount;
    }

    public void SetParticleShapeRadius(float amount)
    {
        particleShape.radius = amount;
    }

    #region PARTICLE AUTO HIDE

    public void StartAutoHide()
    {
        StartCoroutine(AutoHide());
    }

    protected IEnumerator AutoHide()
    {
        // The loop has no exit of its own and ends only when Unity stops the coroutine, such as
        // when the object is deactivated or destroyed.
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            if (!particle.IsAlive())
            {
                Hide();
            }
        }
    }

    protected virtual void Hide()
    {
        SpawnerManager.Instance.Destroy(gameObject);
    }

    #endregion PARTICLE AUTO HIDE
}
