/*
 * Sets this object's Rigidbody to kinematic or not on touch start and on touch end, each as chosen
 * by its own field.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ToggleKinematicOnTouchEvent : TouchEvent
{
	public bool kinematicOnTouchStart;
	public bool kinematicOnTouchEnd;

	Rigidbody rigidbodyInstance;

	public override bool OnTouchStarted (PointerEventData eventData = null)
	{
		rigidbodyInstance.isKinematic = kinematicOnTouchStart;
		return false;
	}

	public override bool OnTouchEnded (PointerEventData eventData = null)
	{
		rigidbodyInstance.isKinematic = kinematicOnTouchEnd;
		return false;
	}

	void Start()
	{
		rigidbodyInstance = GetComponent<Rigidbody> ();
	}
}
