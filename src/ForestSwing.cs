/*
 * Rocks a swing when a character is captured on it. A chain of delayed rotations swings it to ±40
 * degrees, then ±20, then settles it at rest, and further captures are ignored until the settle
 * completes.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;

public class ForestSwing : MonoBehaviour, ICharacterCaptorEvents
{
	public Transform swingView;

	private const float timeToBalance = 1f;
	private const float balanceAngle = 40f;

	private bool isBalancing;
	private Interactable characterOnSwing;

	void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable)
	{
	}

	void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable)
	{
	}

	void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound)
	{
		// A capture that arrives while the swing is moving is dropped, so only one set of rotation
		// tweens runs at a time.
		if (isBalancing)
			return;

		isBalancing = true;

		characterOnSwing = interactable;

		StartBalance();
	}

	void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound)
	{
		characterOnSwing = null;
	}

	private void StartBalance()
	{
		// Each delay equals the sum of the earlier durations (0, 0.5, 1.5, 2.5, 3.5, 4.5, 5.3), so
		// the tweens play back to back, and the whole swing ends at 5.3 + 0.7 = 6 seconds.
		swingView.DOLocalRotate(new Vector3(-balanceAngle, 0f, 0f), 0.5f).SetDelay(0f).SetEase(Ease.OutQuad);
		swingView.DOLocalRotate(new Vector3(balanceAngle, 0f, 0f), 1f).SetDelay(0.5f).SetEase(Ease.InOutQuad);
		swingView.DOLocalRotate(new Vector3(-balanceAngle, 0f, 0f), 1f).SetDelay(1.5f).SetEase(Ease.InOutQuad);
		swingView.DOLocalRotate(new Vector3(balanceAngle, 0f, 0f), 1f).SetDelay(2.5f).SetEase(Ease.InOutQuad);
		swingView.DOLocalRotate(new Vector3(-balanceAngle*0.5f, 0f, 0f), 1f).SetDelay(3.5f).SetEase(Ease.InOutQuad);
		swingView.DOLocalRotate(new Vector3(balanceAngle*0.5f, 0f, 0f), 0.8f).SetDelay(4.5f).SetEase(Ease.InOutQuad);
		swingView.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.7f).SetDelay(5.3f).SetEase(Ease.InOutSine, 6, 1f).OnComplete(EndBalance);
	}

	private void EndBalance()
	{
		isBalancing = false;
	}
}
