/*
 * Once enabled, checks its ParticleSystem every half second and hands the object to
 * SpawnerManager.Destroy when neither it nor its child systems have live particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestructParticle : MonoBehaviour
{
    protected ParticleSystem particle;

    protected void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    protected virtual void OnEnable()
    {
        // Started by name, so StopCoroutine with the same string can end it.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            if (particle == null) { yield break; }

            // The first check waits half a second, so a just-enabled system is not judged dead at
            // once.
            yield return new WaitForSeconds(.5f);

            if (!particle.IsAlive(true))
            {
                Hide();
                break;
            }
        }
    }

    protected virtual void Hide()
    {
        SpawnerManager.Instance.Destroy(this.gameObject);
    }
}
