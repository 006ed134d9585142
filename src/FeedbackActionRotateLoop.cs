/*
 * Each tap starts a local rotation to finalRotation and back in yoyo loops after the delay; a loop
 * count of -1 repeats forever.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FeedbackActionRotateLoop : MonoBehaviour, IFeedbackAction 
{
	public Transform target;
	public Vector3 finalRotation;
	public float delay;
	public float duration;
	public int loops;
	public Ease easeFunction;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		target.DOLocalRotate (finalRotation, duration).SetDelay (delay).SetLoops (loops, LoopType.Yoyo).SetEase (easeFunction);
	}
}
