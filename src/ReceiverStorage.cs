using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A storage for items with a StorableProperty: a dropped item goes to the first free slot, and a full
/// storage refuses more. A drag on its StorageTouchDetector pulls the last stored item out to the finger.
/// </summary>
public class ReceiverStorage : ReceiverReaction
{
    [Header("Slots")]
    public Transform[] slots;

    [Header("Placement")]
    public bool ignoreStorableProperties;
    public Vector3 positionDeltaOnRelease;

    /// <summary>
    /// Stored items in storing order; each one's orderInReceiver is its slot.
    /// </summary>
    private readonly List<StorableProperty> storedItems = new List<StorableProperty>();

    public bool CheckFreeSpace(Interactable interactable)
    {
        return interactable.storable != null && !interactable.storable.isStored && GetFreeSlot() >= 0;
    }

    /// <summary>
    /// isStart marks storing at scene start, which the storage events keep silent.
    /// </summary>
    public void StoreInteractable(StorableProperty storable, bool isStart = false)
    {
        int slot = GetFreeSlot();
        storedItems.Add(storable);
        storable.orderInReceiver = slot;
        storable.transform.SetParent(slots[slot]);
        storable.StoreInPosition(this, slots[slot].position, isStart);

        foreach (IStorageEvent storageEvent in GetComponents<IStorageEvent>())
        {
            storageEvent.OnStoredInteractable(storable.interactable, isStart);
        }
    }

    /// <summary>
    /// Called by the storable as it leaves; the item goes back to the current location.
    /// </summary>
    public void OnReleasedStorable(Interactable interactable)
    {
        storedItems.Remove(interactable.storable);
        interactable.storable.orderInReceiver = -1;
        interactable.transform.SetParent(SceneLocationController.instance.actualLocation.interactablesGroup);

        foreach (IStorageEvent storageEvent in GetComponents<IStorageEvent>())
        {
            storageEvent.OnReleasedInteractable(interactable);
        }
    }

    public void ReleaseStoredInteractable(PointerEventData eventData)
    {
        if (storedItems.Count > 0)
        {
            StorableProperty storable = storedItems[storedItems.Count - 1];
            storable.ReleaseFromStoring();
            Interactable.TransferTouch(eventData, storable.gameObject);
        }
    }

    public override bool CheckReactionConditions(Interactable interactable)
    {
        return CheckFreeSpace(interactable);
    }

    public override bool OnDropOver(Interactable interactable)
    {
        if (interactable == interactableToReact && CheckFreeSpace(interactable))
        {
            interactableToReact = null;
            StoreInteractable(interactable.storable);
            return true;
        }
        return false;
    }

    private int GetFreeSlot()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (!storedItems.Exists(storable => storable.orderInReceiver == i))
            {
                return i;
            }
        }
        return -1;
    }
}
