/*
 * Forwards capture and release of a character by the elevator's captor to ElevatorContent, passing
 * the interactable's character. The playSound flag is ignored, and drag-over and drag-exit do
 * nothing.
 */
using UnityEngine;

public class ElevatorCaptorEvents : MonoBehaviour, ICharacterCaptorEvents
{
    public ElevatorContent elevatorContent;
    
    void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound)
    {
        elevatorContent.OnCharacterCaptured(interactable.character);
    }

    void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound)
    {
        elevatorContent.OnCharacterReleased(interactable.character);
    }

    void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable)
    {
        
    }

    void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable)
    {
        
    }
}
