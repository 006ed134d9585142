/*
 * Starts and stops the assigned particle system on request.
 */
using ZenraNia;
using UnityEngine;

public class HammerParticles : MonoBehaviour 
{
	public ParticleSystem hammerParticles;

	public void PlayParticles()
	{
		hammerParticles.Play();
	}
	public void StopParticles()
	{
		hammerParticles.Stop();
	}
}
