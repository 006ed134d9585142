/*
 * Rotates the target back and forth between two local Euler rotations for as long as a touch
 * lasts, optionally playing a clip at the end of each leg, and resets it to identity rotation when
 * the touch is about to end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class RotateOnTouchEvents : TouchEvent
{
	public Transform target;
	public float duration = 0.4f;
	public Ease easeFunction = Ease.InOutExpo;
	public Vector3 startRotation;
	public Vector3 endRotation;
	public LoopType loopType = LoopType.Yoyo;
	[Header("Optional On Step"), Space(12)]
	public AudioClip stepAudioClip;

	Tween rotateTween;

	public override bool OnTouchStarted (PointerEventData eventData = null)
	{
		if (rotateTween != null)
			rotateTween.Kill ();

		// Each touch starts the rotation from startRotation, whatever pose the last touch left
		// behind.
		target.localRotation = Quaternion.Euler(startRotation);

		rotateTween = target
			.DOLocalRotate (endRotation, duration)
			.SetEase (easeFunction)
			.SetLoops (-1, loopType)
			.OnStepComplete(PlayStepAudioClip);
		return false;
	}

	public override bool OnTouchWillEnd (PointerEventData eventData = null)
	{
		if (rotateTween != null)
			rotateTween.Kill ();

		target.localRotation = Quaternion.identity;

		return false;
	}

	void PlayStepAudioClip()
	{
		if (stepAudioClip != null)
		{
			GameManager.instance.soundKit.PlayClip(stepAudioClip);
		}
	}
}
