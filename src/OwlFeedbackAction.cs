/*
 * Runs an owl's idle breathing and random blinks. On a tap it plays feathers, a sound and one of
 * three random reactions, and the reaction's last tween restarts idle and blinking. Taps are
 * ignored until then.
 */
using System;
using DG.Tweening;
using ZenraNia;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class OwlFeedbackAction : MonoBehaviour, IFeedbackAction
{
	public Transform owlBody;
	public Transform owlEyes;
	public ParticleSystem owlFeathers;

	private Tween blinkTween;
	private bool animating;
	
	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		if (animating)
			return;

		animating = true;

		// The integer Random.Range excludes its upper bound, so n is 0, 1 or 2, one per reaction.
		int n = Random.Range(0, 3);

		// Clearing the blink timer and body tweens and resetting the eyes keeps the idle loops
		// from mixing with the reaction.
		OwlKillAnimation();
		owlFeathers.Play();
		owlBody.DOScale(Vector3.one, 0f);

		GameManager.instance.soundKit.PlayClip(SceneSound.instance.forestOwlTap);

        switch (n)
        {
			case 0: OwlAnimation1(); break;
			case 1: OwlAnimation2(); break;
			case 2: OwlAnimation3(); break;
			default: break;
        }
	}

	private void Start()
	{
		OwlAnimationIdleReset();
	}

	private void OwlAnimationIdleReset()
	{
		animating = false;
		OwlAnimationIdle();

		// The integer range gives 5 to 7 seconds until the next blink, and each blink schedules
		// the next one, so blinkTween holds the pending call.
		int n = Random.Range(5, 8);
		blinkTween = DOVirtual.DelayedCall(n, OwlAnimationBlink);
	}

	private void OwlAnimationIdle()
	{
		owlBody.DOScale(new Vector3(1.05f, 0.95f, 1.05f), 0.3f).SetEase(Ease.InOutQuad);
		owlBody.DOScale(new Vector3(0.95f, 1.05f, 0.95f), 0.6f).SetDelay(0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
	}

	private void OwlAnimationBlink()
	{
		owlEyes.DOScale(new Vector3(1f, 0f, 1f), 0.15f);
		owlEyes.DOScale(Vector3.one, 0.15f).SetDelay(0.15f);

		int n = Random.Range(5, 8);
		blinkTween = DOVirtual.DelayedCall(n, OwlAnimationBlink);
	}

	private void OnDestroy()
	{
		if (blinkTween != null)
			blinkTween.Kill();
	}

	private void OwlKillAnimation()
	{
		if (blinkTween != null)
			blinkTween.Kill();

		owlBody.DOKill();
		owlEyes.DOScale(Vector3.one, 0f);
	}

	private void OwlAnimation1()
	{
		owlBody.DOScale(new Vector3(0.8f, 1.2f, 0.8f), 0.1f);
		owlBody.DOScale(new Vector3(1.05f, 0.95f, 1.05f), 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic).OnComplete(OwlAnimationIdleReset);
	}

	private void OwlAnimation2()
	{
		// Timeline: a squash for 0.1 s, a hop up to 0.3 while stretching, a drop back by 0.4 s,
		// then an elastic settle that finishes at 1.1 s.
		owlBody.DOScale(new Vector3(1.2f, 0.7f, 1.2f), 0.1f).SetEase(Ease.InOutSine);
		owlBody.DOLocalMoveY(0.3f, 0.1f).SetDelay(0.1f).SetEase(Ease.OutExpo);

		owlBody.DOScale(new Vector3(0.7f, 1.2f, 0.7f), 0.1f).SetDelay(0.1f);
		owlBody.DOLocalMoveY(0f, 0.2f).SetDelay(0.2f).SetEase(Ease.InExpo);

		owlBody.DOScale(Vector3.one, 0.7f).SetDelay(0.4f).SetEase(Ease.OutElastic).OnComplete(OwlAnimationIdleReset);
	}

	private void OwlAnimation3()
	{
		// The owl ducks down and forward, peeks up to -0.5 between seconds 1 and 3, ducks again at
		// 3 s, returns at 4 s and settles at 5 s.
		owlBody.DOLocalMoveZ(0.3f, 0.2f).SetEase(Ease.OutQuad);
		owlBody.DOLocalMoveY(-1f, 0.2f).SetEase(Ease.InBack);

		// Pause
		owlBody.DOLocalMoveY(-0.5f, 2.0f).SetDelay(1f);
		owlBody.DOLocalMoveY(-1f, 0.2f).SetDelay(3f);
		owlBody.DOScale(new Vector3(0.7f, 1.2f, 0.7f), 0.2f).SetDelay(3f);

		owlBody.DOLocalMoveZ(0f, 0.3f).SetDelay(4f).SetEase(Ease.InQuad);
		owlBody.DOLocalMoveY(0f, 0.4f).SetDelay(4f).SetEase(Ease.OutBack);

		owlBody.DOScale(Vector3.one, 0.7f).SetDelay(4.3f).SetEase(Ease.OutElastic).OnComplete(OwlAnimationIdleReset);
	}
}
