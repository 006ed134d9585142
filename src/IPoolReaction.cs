/// <summary>
/// IPoolReaction interface.
/// </summary>
public interface IPoolReaction {
    /// <summary>
    /// This is an event that will notify when an Interactable is added to Pool PoolController
    /// </summary>
    /// <param name="interactable">Interactable</param>
	void OnInteractableAddedToPool (Interactable interactable);
    
    /// <summary>
    /// This is an event that will notify when an Interactable is removed from Pool PoolController
    /// </summary>
    /// <param name="interactable">Interactable</param>
	void OnInteractableRemovedFromPool (Interactable interactable);
}
