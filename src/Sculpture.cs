/*
 * Lets a snow hammer cycle through a group of three sculpture children. While the hammer is over
 * it, the next child is shown with smoke, success particles and a sound. A cooldown then blocks
 * further changes until it expires or the hammer leaves or is dropped. canChangeSculpture is the
 * lock shared by every path.
 */
using ZenraNia;
using UnityEngine;
using DG.Tweening;

public class Sculpture : ReceiverReaction 
{
	public float coolDownTime = 2f;
	public Transform sculpturesGroup;
	int actualSculpture;
	bool canChangeSculpture;
	Tween delayedCallTween;

	public override bool CheckReactionConditions (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowHammer && canChangeSculpture)
		{
			interactable.GetComponent<HammerParticles>().PlayParticles();
			canChangeSculpture = false;
			// The cooldown tween is kept so that cancelling can kill it before it reopens the
			// lock.
			delayedCallTween = DOVirtual.DelayedCall(coolDownTime, RestoreAfterCountDown);
			return true;
		}
		return false;
	}

	public override bool OnDragOver (Interactable interactable, bool isCapturedByOtherReceiver = false)
	{
		if (interactable.interactableType == InteractableType.SnowHammer && canChangeSculpture)
		{
			ToggleSculpture();
			EffectsController.instance.ShowSmokeParticles (Camera.main.WorldToScreenPoint (transform.position));
			EffectsController.instance.ShowSuccessParticles (Camera.main.WorldToScreenPoint (transform.position));
			canChangeSculpture = false;
			delayedCallTween = DOVirtual.DelayedCall(coolDownTime, RestoreAfterCountDown);
			return true;
		}
		return false;
	}

	public override void OnDragExit (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowHammer)
		{
			CancelChangingSculpture (interactable);
		}
	}

	public override bool OnDropOver (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowHammer)
		{
			CancelChangingSculpture (interactable);
		}
		return false;
	}

	public override void OnDropWithoutReaction (Interactable interactable)
	{
		if (interactable.interactableType == InteractableType.SnowHammer)
		{
			CancelChangingSculpture (interactable);
		}
	}

	private void CancelChangingSculpture(Interactable hammerInteractable)
	{
		// Leaving or dropping the hammer reopens the lock at once and ends any cooldown early.
		canChangeSculpture = true;
		hammerInteractable.GetComponent<HammerParticles>().StopParticles();

		if (delayedCallTween != null)
		{
			delayedCallTween.Kill ();
		}
	}

	void ToggleSculpture(bool isOnEnable = false)
	{
		// Counts 0, 1, 2 and wraps: from 2 the increment gives 3, which resets to 0.
		actualSculpture++;
		if (actualSculpture >= 3)
		{
			actualSculpture = 0;
		}
		for (int i = 0; i < sculpturesGroup.childCount; i++)
		{
			// Only the child at actualSculpture is active; children past index 2 stay hidden.
			sculpturesGroup.GetChild (i).gameObject.SetActive (i == actualSculpture);
		}
		if (!isOnEnable)
			GameManager.instance.soundKit.PlayClip (SceneSound.instance.wrapGift);
	}

	void RestoreAfterCountDown()
	{
		canChangeSculpture = true;
	}

	void OnEnable()
	{
		canChangeSculpture = true;
		// Integer Range excludes 3, giving 0 to 2. The following toggle advances by one, so the
		// shown child is still random, and isOnEnable keeps it silent.
		actualSculpture = Random.Range (0, 3);
		ToggleSculpture (true);
	}
}
