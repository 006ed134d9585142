/// <summary>
/// IStorageEvent interface.
/// </summary>
public interface IStorageEvent {
	/// <summary>
	/// Event when a Interactable is stored in a ReceiverStorage.
	/// </summary>
	/// <param name="interactable">Interactable added</param>
	/// <param name="isStart">true if the interactable is start for that receiver</param>
	void OnStoredInteractable (Interactable interactable, bool isStart = false);

	/// <summary>
	/// Event when a Interactable is released from a ReceiverStorage.
	/// </summary>
	/// <param name="interactable">Interactable removed</param>
	void OnReleasedInteractable(Interactable interactable);
}
