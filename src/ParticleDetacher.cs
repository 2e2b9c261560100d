/*
 * Lets an attached particle effect finish on its own. Dettach stops emission, unparents the
 * object, and hands it to SpawnerManager after destroyTime seconds. Re-enabling the object
 * restores the emission rate cached in Awake.
 */
using UnityEngine;

public class ParticleDetacher : MonoBehaviour
{

    private ParticleSystem.EmissionModule particleEmission;
    private float originParticleRate;

    void Awake()
    {
        particleEmission = gameObject.GetComponent<ParticleSystem>().emission;
        originParticleRate = particleEmission.rateOverTime.constant;
    }

    void OnEnable()
    {
        CommonHelper.Instance.SetParticleEmissionRate(particleEmission, originParticleRate);
    }

    public void Dettach(float destroyTime)
    {
        CommonHelper.Instance.SetParticleEmissionRate(particleEmission, 0);
        gameObject.transform.parent = null;
        Invoke("Remove", destroyTime);
    }

    void Remove()
    {
        SpawnerManager.Instance.Destroy(gameObject);
    }
}
