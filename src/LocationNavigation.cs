/*
 * Scrolls the camera horizontally from pointer drags and from items held at a screen edge. Drag
 * deltas move the camera directly. Edge contact must last 0.5 s, after which a coroutine sets a
 * flag, and each later edge call then scrolls 0.1 units in the given direction. Every move clamps
 * X to the location controller's scroll range and then notifies an ILocationNavigationEvent on the
 * same object, if one exists. SetLocationController must be called before Start or any drag or
 * edge event, since all of them read the controller.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using ZenraNia;

public class LocationNavigation : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private const float locationScreenSize = 9.5f;

    private LocationController locationController;
    private ILocationNavigationEvent locationNavigationEvent;

    private float locationHorizontalPosition;
    private float locationExtendedBounds;
    private bool isWaitingToEdgeScroll;
    private bool isInteractableOnEdge;
    private Coroutine edgeScrollCoroutine;

    public void SetLocationController(LocationController newLocationController)
    {
        locationController = newLocationController;
    }

    /// <summary>
    /// The first call only starts the wait. Scrolling happens on later calls, once the wait has set
    /// isInteractableOnEdge.
    /// </summary>
    public void OnInteractableIsOnScreenEdge(float dir)
    {
        if (!isWaitingToEdgeScroll)
        {
            isWaitingToEdgeScroll = true;
            edgeScrollCoroutine = StartCoroutine(StartEdgeScroll());
        }
        else if (isInteractableOnEdge && locationController.allowScroll)
        {
            MoveCamera(dir * 0.1f);
        }
        else if (isInteractableOnEdge && locationController.allowRotation)
        {
        }
    }

    /// <summary>
    /// Both flags are reset, so the next edge contact waits the full 0.5 s again.
    /// </summary>
    public void OnInteractableExitFromScreenEdge()
    {
        if (edgeScrollCoroutine != null)
        {
            StopCoroutine(edgeScrollCoroutine);
            edgeScrollCoroutine = null;
        }
        isInteractableOnEdge = false;
        isWaitingToEdgeScroll = false;
    }

    public void MoveOnDrag(PointerEventData eventData)
    {
        if (locationController.allowScroll)
        {
            // The delta is negated so the camera moves opposite to the finger, at 0.01 units per
            // pixel. For example, a 50-pixel drag to the right moves the camera 0.5 to the left.
            MoveCamera(-eventData.delta.x * 0.01f);
        }
        else if (locationController.allowRotation)
        {
        }
    }

    private IEnumerator StartEdgeScroll()
    {
        yield return new WaitForSeconds(0.5f);
        isInteractableOnEdge = true;
    }

    private void MoveCamera(float movementDelta)
    {
        var newLocalPosition = SceneLocationController.instance.cameraTransform.localPosition;

        newLocalPosition.x += movementDelta;

        // For example, with a range of -5..5 and X at 4.95, a delta of 0.1 gives 5.05, which is
        // clamped to 5.
        newLocalPosition.x = Mathf.Clamp(newLocalPosition.x, locationController.locationMinScroll, locationController.locationMaxScroll);

        SceneLocationController.instance.cameraTransform.localPosition = newLocalPosition;

        // Raised after the move, so listeners read the new camera position.
        if (locationNavigationEvent != null) 
        {
            locationNavigationEvent.OnCameraMovement();
        }
    }

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        MoveOnDrag(eventData);
    }

    private void Awake()
    {
        locationNavigationEvent = GetComponent<ILocationNavigationEvent>();
    }

    private void Start()
    {
        locationHorizontalPosition = locationController.locationCenter * 0.5f * locationScreenSize;
    }
}
