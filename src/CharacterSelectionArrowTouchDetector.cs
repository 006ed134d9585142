/*
 * Clicking the arrow asks the dock to shift its character group by the inspector-set delta,
 * passing true.
 */
using ZenraNia;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterSelectionArrowTouchDetector : MonoBehaviour, IPointerClickHandler {
	public CharacterSelectionDock characterSelectionDock;
	public float delta;

	public void OnPointerClick (PointerEventData eventData) {
		characterSelectionDock.SetCharactersGroupInPosition (delta, true);
	}
}
