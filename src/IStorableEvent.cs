/// <summary>
/// IStorableEvent interface.
/// </summary>
public interface IStorableEvent {
	/// <summary>
	/// Event when a Interactable is stored in a ReceiverStorage.
	/// </summary>
	/// <param name="storage">Storage.</param>
	void OnStored (ReceiverStorage storage);

	/// <summary>
	/// Event when a Interactable is released from a ReceiverStorage.
	/// </summary>
	/// <param name="storage">Storage.</param>
	void OnReleased (ReceiverStorage storage);
}
