/*
 * Records where the object and its view start, then on touch release tweens both back there while
 * marking the interactable busy until the rotation finishes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class BackToPositionAndRotationOnDropTouchEvent : TouchEvent
{
	Interactable interactable;
	Vector3 startingPosition;
	Vector3 startingRotation;

	public override bool OnTouchEnded (PointerEventData eventData)
	{
		interactable.SetBusy (true);
		interactable.transform.DOJump (startingPosition, 1,1,0.5f).SetEase(Ease.OutQuad);
		// Both tweens last 0.5 s, so the rotation's completion also marks the end of the jump
		// back.
		interactable.view.transform.DORotate (startingRotation, 0.5f).OnComplete (EndRestoringPositionAndRotation);
		// Gravity is switched off and velocity zeroed so the rigidbody does not pull against the
		// jump.
		interactable.interactableRigidbody.useGravity = false;
		interactable.interactableRigidbody.velocity = Vector3.zero;
		return false;
	}

	void EndRestoringPositionAndRotation()
	{
		interactable.SetBusy (false);
	}

	void Start()
	{
		interactable = GetComponent <Interactable>();
		startingPosition = interactable.transform.position;
		startingRotation = interactable.view.transform.rotation.eulerAngles;
	}
}
