/*
 * Lets the player slide the canoe sideways by dragging: each drag event adds a scaled horizontal
 * pointer delta to the canoe's local x, held between two fixed edges.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Class that handls the movement of the canoe on drag.
/// </summary>
public class CanoeTouchInteraction : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform canoeTransform;

    private Vector3 touchScreenPosition = Vector3.zero;

    private const float leftEdge = -12.9f;
    private const float rightEdge = 9.2f;

    private bool isMovingCanoe = false;

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
       isMovingCanoe = true;
       touchScreenPosition = Vector3.zero;
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        // Each pixel of drag moves the canoe 0.005 units, so a 200-pixel drag from x 0 lands at
        // 1.0. Any result past -12.9 or 9.2 stays at that edge.
        float xClamp = Mathf.Clamp(canoeTransform.localPosition.x + eventData.delta.x * 0.005f, leftEdge, rightEdge);
        touchScreenPosition = eventData.position;
        canoeTransform.localPosition = new Vector3(xClamp, canoeTransform.localPosition.y, canoeTransform.localPosition.z);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
       isMovingCanoe = false;
       touchScreenPosition = Vector3.zero;
    }
}
