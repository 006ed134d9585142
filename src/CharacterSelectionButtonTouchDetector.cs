using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Forwards each drag phase to the dock with the owning button, so all drag logic lives in the
/// dock.
/// </summary>
public class CharacterSelectionButtonTouchDetector : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	// Character Button Component, it will be asigned in Awake
	CharacterSelectionButton button;
	// Character Dock reference
	public CharacterSelectionDock dock;

	/// <summary>
	/// GetComponentInParent also checks this GameObject. If nothing is found, the dock receives a
	/// null button.
	/// </summary>
	void Awake(){
		// Getting the CharacterSelectionButton parent component, it is on the GameObject parent, we not have to asign it manually
		button = GetComponentInParent<CharacterSelectionButton>();
	}

	/// <summary>
	/// Handler for start drag action
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnBeginDrag (PointerEventData eventData) {
		dock.OnDragBeginOnButton (eventData, button);
	}

	/// <summary>
	/// Handler for drag action
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnDrag(PointerEventData eventData){
		dock.OnDragOnButton (eventData, button);
	}

	/// <summary>
	/// Handler for end drag action
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnEndDrag(PointerEventData eventData){
		dock.OnDragEndOnButton (eventData, button);
	}
}
