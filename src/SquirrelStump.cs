/*
 * Shows a squirrel on a tap, or on its own after a random 20 to 30 second wait, and hides it on a
 * tap while it is shown. Each show or hide restarts the random timer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class SquirrelStump : MonoBehaviour, IFeedbackAction
{
	public Animator squirrelAnimation;

	private Sequence randomSquirrelMovementSequence;
	private bool isShowingSquirrel;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		// The pending random show is cancelled first and then restarted by whichever of show or
		// hide runs.
		CancelRandomSquirrelMovement();

		if (isShowingSquirrel)
		{
			GameManager.instance.soundKit.PlayClip(SceneSound.instance.squirrelOnTap);	
			HideSquirrel();
		}


		else
			ShowSquirrel();
	}

	private void ShowSquirrel()
	{
		isShowingSquirrel = true;

		squirrelAnimation.Play("Squirrel_ShowLookAndHide");
		// After 4 seconds the squirrel counts as hidden again, so a later tap shows it instead of
		// hiding it.
		DOTween.Sequence().AppendInterval(4f).AppendCallback(() => isShowingSquirrel = false);

		RandomSquirrelMovementTrigger();

		GameManager.instance.soundKit.PlayClip(SceneSound.instance.squirrelCameOut);
	}

	private void HideSquirrel()
	{
		if (isShowingSquirrel)
		{
			squirrelAnimation.Play("Squirrel_Hide");
			isShowingSquirrel = false;
			RandomSquirrelMovementTrigger();
		}

	}

	private void RandomSquirrelMovementTrigger()
	{
		CancelRandomSquirrelMovement();

		randomSquirrelMovementSequence = DOTween.Sequence().AppendInterval(UnityEngine.Random.Range(20f, 30f)).AppendCallback(ShowSquirrel);
	}

	private void CancelRandomSquirrelMovement()
	{
		if (randomSquirrelMovementSequence != null)
			randomSquirrelMovementSequence.Kill();
	}

	private void OnEnable()
	{
		RandomSquirrelMovementTrigger();
	}

	private void OnDisable()
	{
		CancelRandomSquirrelMovement();
	}
}
