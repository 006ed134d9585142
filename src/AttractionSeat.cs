/*
 * Forwards the capture and release of a character on this seat to its attraction. The occupancy
 * flag is updated first, so the attraction's seat count already sees the new state.
 */
using UnityEngine;

public class AttractionSeat : MonoBehaviour, ICharacterCaptorEvents
{
	public AttractionBase attraction;

	public bool isCharacterOnSeat { get; private set; }

	void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable)
	{
	}

	void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable)
	{
	}

	void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound)
	{
		isCharacterOnSeat = true;
		attraction.OnCharacterJoinedAttraction();
	}

	void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound)
	{
		isCharacterOnSeat = false;
		attraction.OnCharacterLeftAttraction();
	}
}
