/*
 * A click-to-clear test for a particle system. On each left click it reads the live particles and
 * ends those within lengthCheck of the clicked world point by setting their remaining lifetime to
 * zero. It then writes the particles back to the system.
 */
using UnityEngine;

public class TestFog : MonoBehaviour
{
    ParticleSystem m_System;
    ParticleSystem.Particle[] m_Particles;
    public float force = 5f;
    public float lengthCheck = 10f;

    private void Start()
    {
    }

    void Update()
    {
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }

        InitializeIfNeeded();
        // GetParticles returns the number of particles copied, and only that many are written back
        // below.
        int numParticlesAlive = m_System.GetParticles(m_Particles);

        // Change only the particles that are alive
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        for (int i = 0; i < m_System.particleCount; i++)
        {
            var pos = m_Particles[i].position;
            var distance = Vector3.Distance(pos, point);
            if (distance < lengthCheck)
            {
                // With zero remaining lifetime, the system removes the particle on its next
                // update.
                m_Particles[i].remainingLifetime = 0;
            }
        }

        // Apply the particle changes to the Particle System
        m_System.SetParticles(m_Particles, numParticlesAlive);
    }

    void InitializeIfNeeded()
    {
        if (m_System == null)
            m_System = GetComponent<ParticleSystem>();

        // The buffer grows to maxParticles so GetParticles can copy every live particle.
        if (m_Particles == null || m_Particles.Length < m_System.main.maxParticles)
            m_Particles = new ParticleSystem.Particle[m_System.main.maxParticles];
    }
}
