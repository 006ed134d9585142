/*
 * Forwards each drag on this object to the current location's navigation MoveOnDrag. The
 * begin-drag and end-drag handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FullVersionScrollNavigation : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	public void OnBeginDrag(PointerEventData eventData) {
		
	}

	public void OnDrag(PointerEventData eventData) {
		SceneLocationController.instance.actualLocation.locationNavigation.MoveOnDrag (eventData);
	}

	public void OnEndDrag(PointerEventData eventData) {

	}
}
