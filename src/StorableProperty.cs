/*
 * Lets an interactable be placed into a ReceiverStorage and taken out again. StoreInPosition marks
 * it busy and stored, turns off its physics and colliders, and tweens it into place. Busy is
 * cleared when the move ends, and IStorableEvent components on the same object are then notified.
 * Touching a stored item releases it. The storage is notified, the item is moved toward the main
 * camera and offset by the storage's release delta, physics is turned back on, listeners are
 * notified, and the stored state is cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using ZenraNia;

public class StorableProperty : InteractableProperty
{
    [Header("Storable Type")]
    [Space(12)]
    public StorableType storableType;

    public bool exclusive;

    private IStorableEvent[] storableEvents;

    [Header("Transform values when stored")]
    public Vector3 positionOnStored = Vector3.zero;
    public Vector3 rotationOnStored = Vector3.zero;
    public Vector3 scaleOnStored = Vector3.one;

    [Space(12)]
    [Header("Storable Size")]
    public StorableSize size = StorableSize.Medium;

    [HideInInspector]
    public int orderInReceiver = -1;

    public ReceiverStorage receiverStorage { get; private set; }
    public bool isStored { get; private set; }

    public override bool OnTouchStarted(PointerEventData eventData)
    {
        if (isStored)
        {
            ReleaseFromStoring();
        }
        return false;
    }

    public void StoreInPosition(ReceiverStorage newReceiverStorage, Vector3 storePosition, bool isStoredOnStart = false)
    {
        interactable.SetBusy(true);
        isStored = true;

        receiverStorage = newReceiverStorage;

        interactable.interactableRigidbody.isKinematic = true;
        interactable.interactableRigidbody.velocity = Vector3.zero;

        interactable.betweenInteractablesCollider.enabled = false;
        interactable.betweenInteractablesTrigger.enabled = false;

        interactable.surfaceCollider.enabled = false;

        // A storage that ignores storable properties always gets zero position, zero rotation and
        // unit scale, whatever values are set on this item.
        if (newReceiverStorage.ignoreStorableProperties)
        {
            transform.DOLocalMove(Vector3.zero, 0.1f).OnComplete(() =>
            {
                interactable.SetBusy(false);
            });
            interactable.transform.localRotation = Quaternion.identity;
            interactable.view.transform.DOScale(Vector3.one, 0.1f);
            interactable.view.transform.DOLocalRotate(Vector3.zero, 0.1f);
        }
        else if (!isStoredOnStart)
        {
            transform.DOLocalMove(positionOnStored, 0.1f).OnComplete(() =>
            {
                interactable.SetBusy(false);
            });
            interactable.transform.localRotation = Quaternion.identity;
            interactable.view.transform.DOScale(scaleOnStored, 0.1f);
            interactable.view.transform.DOLocalRotate(rotationOnStored, 0.1f);
        }
        else
        {
            // When stored on start with per-item properties, nothing is tweened and busy is
            // cleared at once, so the transform stays as it already is.
            interactable.SetBusy(false);
        }

        foreach (IStorableEvent storableEvent in storableEvents)
        {
            storableEvent.OnStored(receiverStorage);
        }
    }

    public void ReleaseFromStoring()
    {
        // The storage is notified first, while receiverStorage is still set.
        receiverStorage.OnReleasedStorable(interactable);

        // Moves up to 2 units straight toward the camera, stopping at the camera if it is closer
        // than that.
        Vector3 newPosition = Vector3.MoveTowards(transform.position, 
                                                  Camera.main.transform.position,
                                                  2f);
        
        newPosition += receiverStorage.positionDeltaOnRelease;

        transform.position = newPosition;

        interactable.interactableRigidbody.isKinematic = false;
        interactable.betweenInteractablesTrigger.enabled = true;

        interactable.surfaceCollider.enabled = true;

        interactable.transform.localRotation = Quaternion.identity;

        foreach (IStorableEvent storableEvent in storableEvents)
        {
            storableEvent.OnReleased(receiverStorage);
        }

        // Cleared only after the listeners run, so they still receive the storage the item left.
        receiverStorage = null;
        isStored = false;
    }

    public override void Awake()
    {
        base.Awake();

        // Listeners are gathered once here, so components added later are not notified.
        storableEvents = GetComponents<IStorableEvent>();
    }
}
