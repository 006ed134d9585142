/*
 * Moves one of three particle systems to a point and plays it. Screen-space calls go through
 * PlayOnScreen, which uses Camera.main to place the point in the world; the world-space call skips
 * that step.
 */
using UnityEngine;
using ZenraNia;

/// <summary>
/// Plays the tap, smoke and success particle bursts. A screen point is placed particlesDistance in front
/// of the main camera.
/// </summary>
public class EffectsController : Singleton<EffectsController>
{
    public ParticleSystem tapParticles;
    public ParticleSystem smokeParticles;
    public ParticleSystem successParticles;
    public float particlesDistance = 5f;

    public void ShowTapParticles(Vector2 screenPosition)
    {
        PlayOnScreen(tapParticles, screenPosition);
    }

    public void ShowSmokeParticles(Vector2 screenPosition)
    {
        PlayOnScreen(smokeParticles, screenPosition);
    }

    public void ShowSuccessParticles(Vector2 screenPosition)
    {
        PlayOnScreen(successParticles, screenPosition);
    }

    public void ShowSmokeParticlesInWorldPosition(Vector3 worldPosition)
    {
        Play(smokeParticles, worldPosition);
    }

    private void PlayOnScreen(ParticleSystem particles, Vector2 screenPosition)
    {
        // The z passed to ScreenToWorldPoint is depth from the camera, so with the default 5 the
        // burst appears 5 units in front of the camera, under that pixel.
        Play(particles, Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, particlesDistance)));
    }

    private void Play(ParticleSystem particles, Vector3 worldPosition)
    {
        particles.transform.position = worldPosition;
        particles.Play();
    }
}
