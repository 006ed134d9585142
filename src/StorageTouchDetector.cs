/*
 * Starting a drag on this object releases the stored interactable of the ReceiverStorage on it or
 * its nearest parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StorageTouchDetector : MonoBehaviour, IBeginDragHandler, IDragHandler
{
	private ReceiverStorage receiverStorage;

	public void OnDrag (PointerEventData eventData)
	{
		// do nothing
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		receiverStorage.ReleaseStoredInteractable (eventData);
	}
		
	void Awake()
	{
		receiverStorage = GetComponentInParent<ReceiverStorage>();
	}
}
