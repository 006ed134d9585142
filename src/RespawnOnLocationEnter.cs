/*
 * Returns a disposed object to its starting place. Start records the local position and gravity
 * setting, and OnDisposeEnd registers this component with respawnLocation. The location-entered
 * callback restores the position, physics and active state.
 */
using UnityEngine;

public class RespawnOnLocationEnter : MonoBehaviour, IDisposableEvent, ILocationSpawnable
{
    public LocationController respawnLocation;

    private Interactable interactable;
    private Vector3 startingPosition;
    private bool useGravityAfterRespawn;
    
    void ILocationSpawnable.OnLocationEntered()
    {
        interactable.SetBusy(false);
        transform.localPosition = startingPosition;
        interactable.interactableRigidbody.isKinematic = false;
        // Zeroes velocity so the object does not keep moving from before it was disposed.
        interactable.interactableRigidbody.velocity = Vector3.zero;
        interactable.surfaceCollider.isTrigger = false;
        interactable.interactableRigidbody.useGravity = useGravityAfterRespawn;
        interactable.gameObject.SetActive(true);
    }

    void IDisposableEvent.OnDisposeStart()
    {
        
    }

    void IDisposableEvent.OnDisposeEnd()
    {
        respawnLocation.AddSpawnableToList(this);
    }

    private void Start()
    {
        interactable = GetComponent<Interactable>();
        startingPosition = transform.localPosition;
        useGravityAfterRespawn = interactable.interactableRigidbody.useGravity;
    }
}
