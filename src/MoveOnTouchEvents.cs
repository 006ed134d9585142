/*
 * Moves the target back and forth between two local positions for as long as a touch lasts,
 * optionally playing a clip at the end of each leg, and snaps it to the local origin when the
 * touch is about to end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MoveOnTouchEvents : TouchEvent
{
	public Transform target;
	public float duration = 0.4f;
	public Ease easeFunction = Ease.InOutExpo;
	public Vector3 startPosition;
	public Vector3 endPosition;
	public LoopType loopType = LoopType.Yoyo;
	[Header("Optional AudioClip On Step"), Space(12)]
	public AudioClip stepAudioClip;

	Tween movementTween;

	public override bool OnTouchStarted (PointerEventData eventData = null)
	{
		// Any running tween is killed first so that two tweens never drive the same transform.
		if (movementTween != null)
			movementTween.Kill ();

		target.localPosition = startPosition;

		movementTween = target
			.DOLocalMove (endPosition, duration)
			.SetEase (easeFunction)
			.SetLoops (-1, loopType)
			.OnStepComplete(PlayStepAudioClip);
		return false;
	}

	public override bool OnTouchWillEnd (PointerEventData eventData = null)
	{
		if (movementTween != null)
			movementTween.Kill ();

		target.localPosition = Vector3.zero;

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
