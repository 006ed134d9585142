/*
 * Repeats a clip while a touch lasts: each play schedules the next one after delayBetweenReps
 * seconds until the touch ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class PlaySoundWhileTouchEvent : TouchEvent
{
	public AudioClip clip;
	public float delayBetweenReps;

	bool isTouching;
	Tween repeatingDelayed;

	public override bool OnTouchStarted (PointerEventData eventData)
	{
		isTouching = true;
		PlaySound ();
		return false;
	}

	public override bool OnTouchEnded (PointerEventData eventData)
	{
		isTouching = false;
		if (repeatingDelayed != null)
		{
			// Killing the pending call, together with isTouching being false, stops the chain of
			// plays.
			repeatingDelayed.Kill ();
		}
		return false;
	}

	void PlaySound()
	{
		GameManager.instance.soundKit.PlayClip (clip, ZenraNia.SoundKitChannel.SFX_CHANNEL);
		if (isTouching)
			repeatingDelayed = DOVirtual.DelayedCall (delayBetweenReps, PlaySound);
	}

}
