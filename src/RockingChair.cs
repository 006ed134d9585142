/*
 * Rocks a chair view while a character sits in it. Capture tilts the view forward, then a looping
 * back-and-forth rotation runs and checks at each swing whether someone is still seated. When no
 * one is, the loop is killed and its OnKill handler returns the view to rest. Release only clears
 * the seated character, so rocking stops at the end of the current swing.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class RockingChair : MonoBehaviour, ICharacterCaptorEvents 
{
	public Transform rockingChairView;
	const float balanceDir = 10;

	Tween startBalanceTween = null;
	Tween balancingTween = null;
	Tween endBalanceTween = null;

	CharacterProperty characterSitted;

	void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound)
	{
		characterSitted = interactable.character;
		StartBalance ();
	}
	void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound)
	{
		characterSitted = null;
	}
	void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable)
	{

	}
	void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable)
	{
		
	}

	/// <summary>
	/// The old rocking loop, then the old start and end tweens, are killed first so a second capture
	/// never leaves two rotations fighting over the view.
	/// </summary>
	void StartBalance()
	{
		if (balancingTween != null)
		{
			balancingTween.Kill ();
			balancingTween = null;
		}

		// Killing balancingTween above runs EndBalance through OnKill, which starts a new
		// endBalanceTween; it is killed here afterwards so that no return rotation remains.
		if (startBalanceTween != null)
		{
			startBalanceTween.Kill ();
			startBalanceTween = null;
		}

		if (endBalanceTween != null)
		{
			endBalanceTween.Kill ();
			endBalanceTween = null;
		}
			
		startBalanceTween = 
			rockingChairView.DOLocalRotate (new Vector3(balanceDir,0,0), 0.3f, RotateMode.Fast)
			.OnComplete(KeepBalance);
	}

	void KeepBalance()
	{
		if (balancingTween != null)
		{
			balancingTween.Kill ();
			balancingTween = null;
		}
			
		balancingTween = 
			rockingChairView.DOLocalRotate (new Vector3(-balanceDir,0,0), 0.7f/1.5f)
			.SetEase (Ease.InOutQuad)
			.SetLoops (-1, LoopType.Yoyo)
			.OnStepComplete(CheckIfPlayerIsSitted)
			.OnKill(EndBalance);
	}

	void CheckIfPlayerIsSitted()
	{
		if (!characterSitted)
		{
			if (balancingTween != null)
				balancingTween.Kill ();
		}
	}

	void EndBalance()
	{
		if (startBalanceTween != null)
		{
			startBalanceTween.Kill ();
			startBalanceTween = null;
		}

		if (endBalanceTween != null)
		{
			endBalanceTween.Kill ();
			endBalanceTween = null;
		}
			
		// Stored so a new capture can kill it.
		endBalanceTween = rockingChairView.DOLocalRotate (Vector3.zero, 0.5f, RotateMode.Fast);
	}
}
