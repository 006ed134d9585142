using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The drag and drop core. Touches reach it through its touchDetector's collider. A press starts the
/// touch events, a release without drag is a tap; a drag (not while busy, nor while GameDelegate forbids
/// dragging) makes the item follow the finger, tells the receivers and the character body parts under the
/// finger, and scrolls the location near a screen edge. On the drop, whatever nobody takes stays in the
/// current location.
/// </summary>
public class Interactable : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Body part of each of a character's touchDetectors, by index.
    /// </summary>
    private static readonly CharacterBodyPart[] touchDetectorBodyParts = {
        CharacterBodyPart.LeftArm,
        CharacterBodyPart.RightArm,
        CharacterBodyPart.Head,
        CharacterBodyPart.Face,
        CharacterBodyPart.WholeBody
    };

    /// <summary>
    /// Share of the screen width, on each side, where a dragged item scrolls the location.
    /// </summary>
    private const float screenEdgeMargin = 0.1f;

    public InteractableType interactableType;

    [Header("Parts")]
    public GameObject view;
    public GameObject touchDetector;
    public Rigidbody interactableRigidbody;
    public Collider surfaceCollider;
    public Collider betweenInteractablesCollider;
    public Collider betweenInteractablesTrigger;

    [Header("View")]
    public int onTopLayer;
    public Vector3 scaleOnDrop = Vector3.one;
    public Vector3 rotationOnDrop;

    public int oldLayer { get; private set; }

    // PROPERTIES FOUND ON THIS OBJECT
    public CharacterProperty character { get; private set; }
    public WearableProperty wearable { get; private set; }
    public EdibleProperty edible { get; private set; }
    public DisposableProperty disposable { get; private set; }
    public StorableProperty storable { get; private set; }

    private TouchEvent[] touchEvents;
    private CharacterInteraction[] characterInteractions;

    private bool isBusy;
    private bool isTouched;
    private bool isDragging;
    private float dragDistance;
    private bool isOnScreenEdge;

    private List<ReceiverReaction> receiversUnder = new List<ReceiverReaction>();
    private CharacterProperty characterUnder;
    private CharacterBodyPart bodyPartUnder;
    private readonly List<CharacterInteraction> reactingInteractions = new List<CharacterInteraction>();

    /// <summary>
    /// A busy item takes no new touch and no drag; taps still reach it.
    /// </summary>
    public void SetBusy(bool newIsBusy)
    {
        isBusy = newIsBusy;
    }

    /// <summary>
    /// Hands a running drag to the interactable on target: the same finger goes on dragging it.
    /// </summary>
    public static void TransferTouch(PointerEventData eventData, GameObject target)
    {
        eventData.pointerDrag = target;
        target.GetComponent<Interactable>().StartDrag(eventData);
    }

    public static void SetViewLayer(GameObject view, int layer)
    {
        foreach (Transform viewPart in view.GetComponentsInChildren<Transform>(true))
        {
            viewPart.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Leaves the item where it is in the current location, with physics back on and its view at the drop
    /// scale and rotation. A character moves to the current location.
    /// </summary>
    public void DropInActualLocation()
    {
        LocationController actualLocation = SceneLocationController.instance.actualLocation;
        if (character != null)
        {
            character.MoveToNewLocation(actualLocation);
        }
        else
        {
            transform.SetParent(actualLocation.interactablesGroup);
        }

        interactableRigidbody.isKinematic = false;
        interactableRigidbody.useGravity = true;
        view.transform.localScale = scaleOnDrop;
        view.transform.localRotation = Quaternion.Euler(rotationOnDrop);
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (!isBusy)
        {
            StartTouch(eventData);
        }
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        foreach (TouchEvent touchEvent in touchEvents)
        {
            if (touchEvent.OnTap(eventData)) break;
        }
        EndTouch(eventData, false);
    }

    /// <summary>
    /// A drag that starts on one of a character's body parts goes to the character, which decides what
    /// the finger drags.
    /// </summary>
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        if (character != null)
        {
            CharacterBodyPart bodyPart = GetBodyPart(character, eventData.pointerPressRaycast.gameObject);
            if (bodyPart != CharacterBodyPart.None)
            {
                character.OnExtremityDrag(bodyPart, eventData);
                return;
            }
        }
        StartDrag(eventData);
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        if (!isDragging)
        {
            return;
        }

        // The distance is taken at the first step, once whoever handed the drag over has placed the item.
        if (dragDistance < 0)
        {
            dragDistance = Vector3.Distance(Camera.main.transform.position, transform.position);
        }
        // The ray starts on the near plane, so the distance is laid off from the camera itself.
        transform.position = Camera.main.transform.position + Camera.main.ScreenPointToRay(eventData.position).direction * dragDistance;

        RaycastHit[] hits = GetHitsUnder(eventData.position);
        bool isCaptured = UpdateReceivers(hits);
        UpdateCharacterUnder(hits, isCaptured);
        UpdateScreenEdge(eventData.position.x);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        EndTouch(eventData, isDragging);
    }

    private void StartTouch(PointerEventData eventData)
    {
        isTouched = true;
        foreach (TouchEvent touchEvent in touchEvents)
        {
            if (touchEvent.OnTouchStarted(eventData)) break;
        }
    }

    private void StartDrag(PointerEventData eventData)
    {
        if (isBusy || !GameDelegate.instance.allowDrag)
        {
            return;
        }
        if (!isTouched)
        {
            StartTouch(eventData);
        }

        isDragging = true;
        interactableRigidbody.isKinematic = true;
        interactableRigidbody.useGravity = false;
        interactableRigidbody.velocity = Vector3.zero;
        dragDistance = -1;
    }

    /// <summary>
    /// OnTouchWillEnd, the drop of a dragged item, then OnTouchEnded.
    /// </summary>
    private void EndTouch(PointerEventData eventData, bool isDrop)
    {
        if (!isTouched)
        {
            return;
        }
        isTouched = false;
        isDragging = false;

        foreach (TouchEvent touchEvent in touchEvents)
        {
            if (touchEvent.OnTouchWillEnd(eventData)) break;
        }
        if (isDrop)
        {
            Drop();
        }
        foreach (TouchEvent touchEvent in touchEvents)
        {
            if (touchEvent.OnTouchEnded(eventData)) break;
        }
    }

    /// <summary>
    /// Receivers get OnDropOver until one takes the item, the rest OnDropWithoutReaction; then the
    /// character interactions, then the character under the finger for a wearable.
    /// </summary>
    private void Drop()
    {
        bool isTaken = false;
        foreach (ReceiverReaction receiver in receiversUnder)
        {
            if (isTaken)
            {
                receiver.OnDropWithoutReaction(this);
            }
            else
            {
                isTaken = receiver.OnDropOver(this);
            }
        }

        if (characterUnder != null)
        {
            foreach (CharacterInteraction characterInteraction in reactingInteractions)
            {
                isTaken |= characterInteraction.OnDropOverCharacter(characterUnder, bodyPartUnder);
            }
            if (!isTaken)
            {
                isTaken = characterUnder.OnDropInteractable(this, bodyPartUnder);
            }
        }

        receiversUnder.Clear();
        characterUnder = null;
        reactingInteractions.Clear();
        if (isOnScreenEdge)
        {
            isOnScreenEdge = false;
            SceneLocationController.instance.actualLocation.locationNavigation.OnInteractableExitFromScreenEdge();
        }

        // An item a receiver disposed of is gone, though no receiver reported taking it.
        if (!isTaken && gameObject.activeSelf)
        {
            DropInActualLocation();
        }
    }

    /// <summary>
    /// Hits under the finger, nearest first, without this item's own colliders.
    /// </summary>
    private RaycastHit[] GetHitsUnder(Vector2 screenPosition)
    {
        List<RaycastHit> hits = new List<RaycastHit>();
        foreach (RaycastHit hit in Physics.RaycastAll(Camera.main.ScreenPointToRay(screenPosition)))
        {
            if (!hit.transform.IsChildOf(transform))
            {
                hits.Add(hit);
            }
        }
        return hits.ToArray();
    }

    /// <summary>
    /// Returns whether a receiver captured the item in this step.
    /// </summary>
    private bool UpdateReceivers(RaycastHit[] hits)
    {
        List<ReceiverReaction> receivers = new List<ReceiverReaction>();
        foreach (RaycastHit hit in hits)
        {
            ReceiverReaction receiver = hit.collider.GetComponentInParent<ReceiverReaction>();
            if (receiver != null && !receivers.Contains(receiver))
            {
                receivers.Add(receiver);
            }
        }

        foreach (ReceiverReaction receiver in receiversUnder)
        {
            if (!receivers.Contains(receiver))
            {
                receiver.OnDragExit(this);
            }
        }
        foreach (ReceiverReaction receiver in receivers)
        {
            if (!receiversUnder.Contains(receiver))
            {
                receiver.OnDragEnter(this);
            }
        }
        receiversUnder = receivers;

        bool isCaptured = false;
        foreach (ReceiverReaction receiver in receiversUnder)
        {
            isCaptured |= receiver.OnDragOver(this, isCaptured);
        }
        return isCaptured;
    }

    /// <summary>
    /// Follows the nearest character body part under the finger; the character interactions that accept
    /// it are told of each step.
    /// </summary>
    private void UpdateCharacterUnder(RaycastHit[] hits, bool isCaptured)
    {
        CharacterProperty newCharacter = null;
        CharacterBodyPart newBodyPart = CharacterBodyPart.None;
        foreach (RaycastHit hit in hits)
        {
            CharacterProperty hitCharacter = hit.collider.GetComponentInParent<CharacterProperty>();
            if (hitCharacter != null)
            {
                newBodyPart = GetBodyPart(hitCharacter, hit.collider.gameObject);
                if (newBodyPart != CharacterBodyPart.None)
                {
                    newCharacter = hitCharacter;
                    break;
                }
            }
        }

        if (newCharacter != characterUnder || newBodyPart != bodyPartUnder)
        {
            foreach (CharacterInteraction characterInteraction in reactingInteractions)
            {
                characterInteraction.OnDragExitCharacter(characterUnder, bodyPartUnder);
            }
            reactingInteractions.Clear();

            characterUnder = newCharacter;
            bodyPartUnder = newBodyPart;
            if (characterUnder != null)
            {
                foreach (CharacterInteraction characterInteraction in characterInteractions)
                {
                    if (characterInteraction.CheckReactionConditions(characterUnder, bodyPartUnder))
                    {
                        reactingInteractions.Add(characterInteraction);
                    }
                }
            }
        }

        foreach (CharacterInteraction characterInteraction in reactingInteractions)
        {
            characterInteraction.OnDragOverCharacter(characterUnder, bodyPartUnder, isCaptured);
        }
    }

    private void UpdateScreenEdge(float screenX)
    {
        LocationNavigation navigation = SceneLocationController.instance.actualLocation.locationNavigation;
        float margin = Screen.width * screenEdgeMargin;
        if (screenX < margin || screenX > Screen.width - margin)
        {
            isOnScreenEdge = true;
            navigation.OnInteractableIsOnScreenEdge(screenX < margin ? -1 : 1);
        }
        else if (isOnScreenEdge)
        {
            isOnScreenEdge = false;
            navigation.OnInteractableExitFromScreenEdge();
        }
    }

    private static CharacterBodyPart GetBodyPart(CharacterProperty character, GameObject detector)
    {
        for (int i = 0; i < character.touchDetectors.Length; i++)
        {
            if (character.touchDetectors[i].gameObject == detector)
            {
                return touchDetectorBodyParts[i];
            }
        }
        return CharacterBodyPart.None;
    }

    void Awake()
    {
        character = GetComponent<CharacterProperty>();
        wearable = GetComponent<WearableProperty>();
        edible = GetComponent<EdibleProperty>();
        disposable = GetComponent<DisposableProperty>();
        storable = GetComponent<StorableProperty>();

        touchEvents = GetComponents<TouchEvent>();
        characterInteractions = GetComponents<CharacterInteraction>();
        oldLayer = view.layer;
    }
}
