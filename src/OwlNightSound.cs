/*
 * Plays the owl clips in order, wrapping around, at random intervals while the ambient light is
 * on. Light messages start and stop the timer, and enabling checks the current light state.
 */
using System;
using DG.Tweening;
using ZenraNia;
using UnityEngine;
using Sequence = DG.Tweening.Sequence;

public class OwlNightSound : MonoBehaviour
{
	public AudioClip[] owlSounds;
	public float averageDelay;

	private int soundIndex;
	private Tween delayedPlaySound;

	private void CheckLightState()
	{
		if (AmbientLight.LightIsTurnedOn)
		{
			TurnOnSounds();
		}

		else
		{
			TurnOffSounds();
		}
	}

	private void TurnOnSounds()
	{
		// Killing any pending call first keeps a repeated turn-on message from running two timers.
		if (delayedPlaySound != null)
			delayedPlaySound.Kill();

		// The delay ranges from half to one and a half times averageDelay; for example, 10 gives 5
		// to 15 seconds.
		float delay = UnityEngine.Random.Range(averageDelay * 0.5f, averageDelay * 1.5f);
		delayedPlaySound = DOVirtual.DelayedCall(delay, PlayNextSound);
	}

	private void TurnOffSounds()
	{
		if (delayedPlaySound != null)
			delayedPlaySound.Kill();
	}

	/// <summary>
	/// Each play schedules the next one, so the chain runs until TurnOffSounds kills
	/// delayedPlaySound.
	/// </summary>
	private void PlayNextSound()
	{
		GameManager.instance.soundKit.PlayClip(owlSounds[soundIndex]);
		soundIndex++;

		if (soundIndex >= owlSounds.Length)
			soundIndex = 0;

		float delay = UnityEngine.Random.Range(averageDelay * 0.5f, averageDelay * 1.5f);
		delayedPlaySound = DOVirtual.DelayedCall(delay, PlayNextSound);
	}

	private void OnEnable()
	{
		MessageKit.AddObserver(AmbientLight.AmbientLightTurnOnMessage, TurnOnSounds);
		MessageKit.AddObserver(AmbientLight.AmbientLightTurnOffMessage, TurnOffSounds);

		// Each enable restarts the clip order from the first clip.
		soundIndex = 0;

		CheckLightState();
	}

	private void OnDisable()
	{
		MessageKit.RemoveObserver(AmbientLight.AmbientLightTurnOnMessage, TurnOnSounds);
		MessageKit.RemoveObserver(AmbientLight.AmbientLightTurnOffMessage, TurnOffSounds);

		TurnOffSounds();
	}

	private void OnDestroy()
	{
		MessageKit.RemoveObserver(AmbientLight.AmbientLightTurnOnMessage, TurnOnSounds);
		MessageKit.RemoveObserver(AmbientLight.AmbientLightTurnOffMessage, TurnOffSounds);
	}
}
