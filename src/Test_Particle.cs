/*
 * Emits one particle from the attached ParticleSystem on each left mouse click, using the
 * component cached in Awake.
 */
using UnityEngine;

public class Test_Particle : MonoBehaviour
{
    private ParticleSystem particle;

    private void Awake()
    {
        particle = this.gameObject.GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }
        particle.Emit(1);
    }
}
