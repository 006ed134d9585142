/*
 * Disables the target collider while a touch lasts and re-enables it when the touch ends.
 */
using UnityEngine;

public class ToggleColliderOnTouchEvent : TouchEvent
{
	public Collider target;

	public override bool OnTouchStarted (UnityEngine.EventSystems.PointerEventData eventData = null)
	{
		target.enabled = false;
		return false;
	}

	public override bool OnTouchEnded (UnityEngine.EventSystems.PointerEventData eventData = null)
	{
		target.enabled = true;
		return false;
	}
}
