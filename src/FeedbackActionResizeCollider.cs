/*
 * Switches a box collider between an active and an inactive size and center on each tap; Start
 * applies activeOnStart directly, so the collider matches that state before any tap.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FeedbackActionResizeCollider : MonoBehaviour, IFeedbackAction 
{
	public Vector3 sizeActive;
	public Vector3 centerActive;
	public Vector3 sizeInactive;
	public Vector3 centerInactive;

	public BoxCollider target;

	public bool activeOnStart;

	bool isActive;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		isActive = !isActive;

		ResizeCollider ();
	}

	void ResizeCollider()
	{
		if (isActive) 
		{
			target.size = sizeActive;
			target.center = centerActive;
		} 
		else 
		{
			target.size = sizeInactive;
			target.center = centerInactive;
		}
	}

	void Start()
	{
		isActive = activeOnStart;
		ResizeCollider ();
	}
}
