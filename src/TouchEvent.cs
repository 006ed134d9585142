using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch callbacks an Interactable sends to the components on its object, in component order. A true
/// result consumes the touch, so later components are not called; every hook returns false by default.
/// </summary>
public class TouchEvent : MonoBehaviour
{
    public virtual bool OnTouchStarted(PointerEventData eventData = null)
    {
        return false;
    }

    /// <summary>
    /// Called just before the touch ends, before a dragged item is dropped.
    /// </summary>
    public virtual bool OnTouchWillEnd(PointerEventData eventData = null)
    {
        return false;
    }

    public virtual bool OnTouchEnded(PointerEventData eventData = null)
    {
        return false;
    }

    /// <summary>
    /// Called on a release without a drag, before the touch ends.
    /// </summary>
    public virtual bool OnTap(PointerEventData eventData = null)
    {
        return false;
    }
}
