using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Keeps disposed interactables as hidden children and hands the last one out when a drag starts on the
/// pool. IPoolReaction components on this object are told when an item comes in or goes out.
/// </summary>
public class InteractablesPool : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    private readonly List<Interactable> pooledInteractables = new List<Interactable>();

    public void AddToPool(Interactable interactable)
    {
        interactable.gameObject.SetActive(false);
        interactable.transform.SetParent(transform);
        pooledInteractables.Add(interactable);

        foreach (IPoolReaction poolReaction in GetComponents<IPoolReaction>())
        {
            poolReaction.OnInteractableAddedToPool(interactable);
        }
    }

    public int GetPoolChildCount()
    {
        return pooledInteractables.Count;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (pooledInteractables.Count == 0)
        {
            return;
        }

        Interactable interactable = pooledInteractables[pooledInteractables.Count - 1];
        pooledInteractables.RemoveAt(pooledInteractables.Count - 1);
        interactable.transform.SetParent(SceneLocationController.instance.actualLocation.interactablesGroup);
        interactable.transform.position = transform.position;
        interactable.gameObject.SetActive(true);

        foreach (IPoolReaction poolReaction in GetComponents<IPoolReaction>())
        {
            poolReaction.OnInteractableRemovedFromPool(interactable);
        }

        Interactable.TransferTouch(eventData, interactable.gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // do nothing: the drag goes on from the item handed out
    }
}
