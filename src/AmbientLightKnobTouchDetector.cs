/*
 * Forwards the begin, move and end drag events from the knob to the assigned selection UI, which
 * holds all the drag logic; ambientLightSelection must be set, or each handler throws on a null
 * reference.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class AmbientLightKnobTouchDetector : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public AmbientLightSelectionUI ambientLightSelection;	// Ambient Light Selection Kit parent

	void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        ambientLightSelection.OnTouchStart(eventData);
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        ambientLightSelection.OnTouch(eventData);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        ambientLightSelection.OnTouchEnd(eventData);
    }

}
