/*
 * Re-sends each click on this object to transferTarget's click handler, so a tap here acts as a
 * tap on that target.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TransferTapEvent : MonoBehaviour, IPointerClickHandler {
    public GameObject transferTarget;

	/// <summary>
	/// Transfer tap event.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData) {
		ExecuteEvents.Execute (transferTarget, eventData, ExecuteEvents.pointerClickHandler);
	}
}
