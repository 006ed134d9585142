/*
 * Keeps one collider enabled only while a character is captured. Awake disables it whatever its
 * scene setting, capture enables it and release disables it again, while drag over and drag exit
 * are ignored.
 */
using UnityEngine;

public class ToggleCollidersOnCharacterCaptorEvent : MonoBehaviour, ICharacterCaptorEvents
{
    public Collider colliderActiveWhenCaptured;

    void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound)
    {
        colliderActiveWhenCaptured.enabled = true;
    }

    void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound)
    {
        colliderActiveWhenCaptured.enabled = false;
    }

    void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable)
    {
    }

    void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable)
    {
    }

    private void Awake()
    {
        colliderActiveWhenCaptured.enabled = false;
    }
}
