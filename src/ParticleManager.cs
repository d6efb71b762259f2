/*
 * Thin Play and Stop wrappers for whichever ParticleSystem is passed in, so UnityEvents can call
 * them.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public void PlayParticle(ParticleSystem particle)
    {
        particle.Play();
    }
    public void StopParticle(ParticleSystem particle)
    {
        particle.Stop();
    }
}
