/*
 * Keeps a frog breathing with a looping squash and stretch. On a tap it plays a sound and
 * particles, kills its tweens and bounces back before the loop resumes.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;
using UnityEngine.EventSystems;

public class FrogFeedbackAction : MonoBehaviour, IFeedbackAction
{
	public Transform target;
	public float delay;
	public bool playTapClip = true;

	private bool animating;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		if (animating)
			return;

		if (playTapClip) 
			GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnTapSound, SoundKitChannel.SFX_CHANNEL);

		EffectsController.instance.ShowTapParticles(eventData.position);

		// Killing first stops the endless idle loop, which would otherwise fight the tap bounce on
		// the same scale.
		target.DOKill();

		target.localScale = new Vector3(1.2f, 0.8f, 1.2f);
		target.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic).OnComplete(FrogAnimationIdle);
	}

	private void FrogAnimationIdle()
	{
		target.DOScale(new Vector3(1.05f, 0.95f, 1.05f), 0.3f).SetEase(Ease.InOutQuad);
		target.DOScale(new Vector3(0.95f, 1.05f, 0.95f), 0.6f).SetDelay(0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
	}

	private void Start()
	{
		// The per-frog delay offsets when each idle loop starts.
		DOVirtual.DelayedCall(delay, FrogAnimationIdle);
	}
}
