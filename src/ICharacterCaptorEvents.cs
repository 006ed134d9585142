/// <summary>
/// Captor callbacks. playSound lets the caller choose whether the capture or release is heard.
/// </summary>
public interface ICharacterCaptorEvents {
	// Use this method to check to what Interactable the Captor character is over
	void OnCharacterCaptured (Interactable interactable, bool playSound);

	// Use this method to check to what Interactable the Captor character does not have any target
	void OnCharacterReleased (Interactable interactable, bool playSound);

	// Use this method to check if the captor character are over a potential target
	void OnDragCharacterOver (Interactable interactable);

	// Use this method to check if the captor character did exit from a target
	void OnDragCharacterExit (Interactable interactable);
}
