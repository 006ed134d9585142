/*
 * Opens and closes a luggage model when tapped, animating the body, lid, bottom panel and storage
 * parts with tweens. A tap is accepted only while the luggage's storable is not stored and no
 * earlier open or close animation is still running. allowTap is cleared on each toggle and
 * restored when the last tween completes. The open state also marks the interactable busy and
 * plays every IFeedbackAction on the same object, and Start applies the initial state instantly
 * without tweens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Luggage : TouchEvent
{
    public bool isOpenedOnStart;
    [Header("Luggage Parts")]
    public Transform luggageBody;
    public Transform luggageTop;
    public Transform bottomPanel;
    [Header("Storage")]
    public GameObject storage;
    public Transform bottomLeftStorage;
    public Transform bottomRightStorage;
    
    private Interactable interactable;
    private IFeedbackAction[] feedbackActions;
    private bool isOpened = false;
    private bool allowTap = true;

    public override bool OnTap(PointerEventData eventData = null)
    {
        // Luggage without a storable never opens.
        if (interactable.storable != null)
        {
            if (interactable.storable.isStored == false && allowTap)
            {
                ToggleLuggage();
            }
        }

        return false;
    }

    private void ToggleLuggage()
    {
        allowTap = false;
        isOpened = !isOpened;
        // Busy while open, idle while closed.
        interactable.SetBusy(isOpened);
        
        foreach (var action in feedbackActions)
        {
            action.PlayFeedbackAction();
        }
        
        SetLuggageAnimation();
    }

    private void SetLuggageAnimation()
    {
        if (isOpened)
        {
            // Storage is activated before it scales up, so the growth is visible.
            ToggleStorage();
            luggageBody.DOLocalRotate(new Vector3(-90, 0, 0), 0.2f);
            luggageBody.DOLocalJump(new Vector3(0, 0.3f, 0), 0.4f, 1, 0.2f).SetEase(Ease.OutQuad);
            luggageTop.DOLocalRotate(new Vector3(110, 0, 0), 0.4f).SetEase(Ease.OutBack);
            bottomPanel.DOLocalRotate(Vector3.zero, 0.2f).SetDelay(0.1f);
            bottomPanel.DOScale(Vector3.one, 0.2f).SetDelay(0.1f);
            bottomLeftStorage.DOScale(Vector3.one, 0.2f).SetDelay(0.3f);
            bottomRightStorage.DOScale(Vector3.one, 0.2f).SetDelay(0.3f);
            // Opening completes after 0.5 s (a 0.3 s delay plus 0.2 s), and taps are allowed again
            // then.
            storage.transform.DOScale(Vector3.one, 0.2f).SetDelay(0.3f).OnComplete(RestoreTap);
        }
        else
        {
            bottomPanel.DOLocalRotate(new Vector3(-90, 0, 0), 0.2f).SetDelay(0.2f);
            bottomPanel.DOScale(new Vector3(1, 1, 0.63f), 0.2f).SetDelay(0.2f);
            // Adds -110 degrees on the lid's local axis, bringing it from 110 back to 0.
            luggageTop.DOLocalRotate(new Vector3(-110, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetDelay(0.4f);
            luggageBody.DOLocalRotate(Vector3.zero, 0.1f).SetDelay(0.4f);
            // The body hops to 0.4 and squashes, falls back at 0.5 s, then springs to normal scale
            // from 0.7 s; taps resume at about 1.2 s.
            luggageBody.DOLocalMoveY(0.4f, 0.1f).SetDelay(0.4f);
            luggageBody.DOScale(new Vector3(0.8f, 1.2f, 0.8f), 0.1f).SetDelay(0.4f);
            luggageBody.DOLocalMoveY(0f, 0.2f).SetDelay(0.5f).SetEase(Ease.InExpo);
            luggageBody.DOScale(Vector3.one, 0.5f).SetDelay(0.7f).SetEase(Ease.OutElastic).OnComplete(RestoreTap);
            bottomLeftStorage.DOScale(Vector3.zero, 0.2f);
            bottomRightStorage.DOScale(Vector3.zero, 0.2f);
            // Storage is deactivated only after it has shrunk, so the shrink animation can be
            // seen.
            storage.transform.DOScale(Vector3.zero, 0.2f).OnComplete(ToggleStorage);
        }

        GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnTapSound);
    }

    private void SetupLuggage()
    {
        if (isOpened)
        {
            luggageBody.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
            luggageBody.localPosition = new Vector3(0f, 0.33f, 0f);
            luggageTop.localRotation = Quaternion.Euler(new Vector3(110, 0, 0));
            bottomPanel.localRotation = Quaternion.Euler(Vector3.zero);
            bottomPanel.localScale = Vector3.one;
            bottomLeftStorage.localScale = Vector3.one;
            bottomRightStorage.localScale = Vector3.one;
            storage.transform.localScale = Vector3.one;
            
        }
        else
        {
            bottomPanel.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
            bottomPanel.localScale = new Vector3(1, 1, 0.63f);
            luggageTop.localRotation = Quaternion.Euler(Vector3.zero);
            luggageBody.localRotation = Quaternion.Euler(Vector3.zero);
            luggageBody.localPosition = Vector3.zero;
            bottomLeftStorage.localScale = Vector3.zero;
            bottomRightStorage.localScale = Vector3.zero;
            storage.transform.localScale = Vector3.zero;
        }
        
        // Runs after the poses are set, so the storage's active state matches isOpened.
        ToggleStorage(); 
    }

    private void RestoreTap()
    {
        allowTap = true;
    }
    
    private void ToggleStorage()
    {
        storage.SetActive(isOpened);
    }

    private void Start()
    {
        isOpened = isOpenedOnStart;
        // Interactable is expected on the same object, and the feedback actions are gathered once
        // here.
        interactable = GetComponent<Interactable>();
        feedbackActions = GetComponents<IFeedbackAction>();
        interactable.SetBusy(isOpened);
        SetupLuggage();
    }
}
