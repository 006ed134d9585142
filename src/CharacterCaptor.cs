/*
 * Holds at most one character in a fixed pose on a spot chosen by the character's age, and lets it
 * go again. A drag over the captor first passes CheckReactionConditions, which picks the spot and
 * remembers the candidate. OnDragOver and OnDragExit forward hover events to the sibling
 * ICharacterCaptorEvents components, and OnDropOver calls CaptureCharacter. CaptureCharacter
 * freezes the character's physics and touch input, parents it to transformParentWhenCaptured and
 * enables the captor's own touch collider. ReleaseCapturedCharacter undoes this and disables that
 * collider, and the character's SetCaptor is kept in step on both paths.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterCaptor : ReceiverReaction
{
    [Header("Character Spots")]
    [Space(12)]
    public CharacterCaptorSpot[] characterSpots;


    [Header("Transform Parent when captured")]
    [Space(12)]
    public Transform transformParentWhenCaptured;


    [Header("Captor Restrictions")]
    [Space(12)]
    public bool allowGrabInteractables;
    public bool allowChangeOutfit = true;

    /// <summary>
    /// Null while the captor is empty; CheckReactionConditions refuses every character until
    /// ReleaseCapturedCharacter clears it.
    /// </summary>
    public Interactable characterCaptured { get; private set; }



    /// <summary>
    /// World-space offset added to the character's position after it has been reparented on
    /// release.
    /// </summary>
    [Header("Delta on releasing character")]
    [Space(12)]
    public Vector3 deltaOnReleasing;


    // OVERRIDED METHODS
    public override bool CheckReactionConditions(Interactable interactable)
    {
        // Accepts only characters, and only while empty, taking the first spot whose characterAge
        // equals the character's; with spots aged [A, B, B], a B character gets the second spot.
        // The chosen spot is kept for CaptureCharacter, which reads it without checking.
        if (interactable.character)
        {
            if (characterCaptured == null)
            {
                for (int i = 0; i < characterSpots.Length; i++)
                {
                    if (interactable.character.characterAge == characterSpots[i].characterAge)
                    {
                        capturedCharacterSpot = characterSpots[i];
                        interactableToReact = interactable;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public override bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false)
    {
        // Hover events reach listeners only for the interactable accepted by
        // CheckReactionConditions, and this method always returns false.
        if (interactableToReact == interactable)
        {
            for (int i = 0; i < captureCharacterEvents.Length; i++)
            {
                captureCharacterEvents[i].OnDragCharacterOver(interactable);
            }
        }
        return false;
    }

    ICharacterCaptorEvents[] captureCharacterEvents;
    public override void OnDragExit(Interactable interactable)
    {
        if (interactableToReact == interactable)
        {
            for (int i = 0; i < captureCharacterEvents.Length; i++)
            {
                captureCharacterEvents[i].OnDragCharacterExit(interactable);
            }

            // Forgetting the candidate here means a later OnDropOver of the same interactable does
            // nothing until it has been checked again.
            interactableToReact = null;
        }
    }
    public override bool OnDropOver(Interactable interactable)
    {
        if (interactableToReact == interactable)
        {
            CaptureCharacter(interactable);
            // Cleared after capture, so a repeated drop of the same interactable cannot run
            // CaptureCharacter a second time.
            interactableToReact = null;
            return true;
        }
        return false;
    }

    // SET THE CHARACTER TO THE CAPTOR
    public void CaptureCharacter(Interactable interactable, bool playSound = true)
    {
        // Turns off the character's between-interactables collider and touch detectors, and makes
        // the rigidbody kinematic with zero velocity and no gravity, so physics does not move it
        // off the spot.
        interactable.betweenInteractablesCollider.enabled = false;
        interactable.touchDetector.SetActive(false);
        interactable.character.SetTouchDetectorsState(false);
        characterCaptured = interactable;
        // The state comes from the spot last chosen by CheckReactionConditions; a direct call, as
        // from CharacterProperty.RestoreCharacterFromDock, reuses whatever spot was chosen last.
        interactable.character.stateController.SetState(capturedCharacterSpot.characterState);
        interactable.interactableRigidbody.useGravity = false;
        interactable.interactableRigidbody.velocity = Vector3.zero;
        interactable.interactableRigidbody.isKinematic = true;
        interactable.transform.SetParent(transformParentWhenCaptured);
        interactable.transform.localPosition = capturedCharacterSpot.characterPosition;
        interactable.transform.localRotation = Quaternion.Euler(capturedCharacterSpot.characterRotation);

        for (int i = 0; i < captureCharacterEvents.Length; i++)
        {
            captureCharacterEvents[i].OnCharacterCaptured(interactable, playSound);
        }

        characterCaptured.character.SetCaptor(this);

        // The captor's touch collider is live only while something is captured; Start and
        // ReleaseCapturedCharacter switch it off.
        characterCaptorTouchDetector.touchCollider.enabled = true;

        // Captures made before the game reaches Playing stay silent, as do calls with playSound
        // false.
        if (isGameStarted && playSound)
        {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.characterCaptured);
        }
    }

    CharacterCaptorSpot capturedCharacterSpot;
    CharacterCaptorTouchDetector characterCaptorTouchDetector;

    // RELEASE SOMEONE THAT WAS CAPTURED IN THIS CAPTOR
    public void ReleaseCapturedCharacter(PointerEventData eventData = null)
    {
        // Does nothing when empty. Restores gravity and dynamics, reparents the character to the
        // scene's current location rather than to its own location field, and resets the view
        // child's local pose before adding deltaOnReleasing.
        if (characterCaptured != null)
        {
            // SET CAPTURED IN FALSE SO THE INTERACTABLE REACTION ISNT CHECKING WHEN THE CHARACTER IS ON THE HAND AFTER RELEASE
            characterCaptured.betweenInteractablesCollider.enabled = true;
            // CHANGE CHARACTER STATE TO IDLE
            characterCaptured.character.stateController.SetState(CharacterState.Idle);
            characterCaptured.interactableRigidbody.isKinematic = false;
            characterCaptured.interactableRigidbody.useGravity = true;
            // PUT BACK CHARACTER FROM CAPTOR TO LOCATION
            characterCaptured.transform.SetParent(SceneLocationController.instance.actualLocation.transform);
            // SET THE DEFAULT CHARACTER ROTATION
            characterCaptured.transform.localRotation = Quaternion.identity;
            characterCaptured.view.transform.localPosition = Vector3.zero;
            characterCaptured.view.transform.localRotation = Quaternion.identity;
            characterCaptured.transform.position += deltaOnReleasing;

            characterCaptured.touchDetector.SetActive(true);
            characterCaptured.character.SetTouchDetectorsState(true);

            // A non-null eventData means the release came from a drag; the ongoing touch is handed
            // to the character so the drag continues on it, and listeners are told which case
            // occurred.
            if (eventData != null)
            {
                Interactable.TransferTouch(eventData, characterCaptured.gameObject);
            }


            for (int i = 0; i < captureCharacterEvents.Length; i++)
            {
                captureCharacterEvents[i].OnCharacterReleased(characterCaptured, (eventData != null));
            }

            // SetCaptor(null) runs before the field is cleared, because it is reached through
            // characterCaptured.
            characterCaptured.character.SetCaptor(null);
            characterCaptured = null;

            characterCaptorTouchDetector.touchCollider.enabled = false;
        }
    }



    /// <summary>
    /// Only ever set to true here, so once Playing has been seen, capture sounds stay enabled.
    /// </summary>
    bool isGameStarted;
    void OnGameStateChanged()
    {
        GameState gameState = GameManager.instance.gameState;
        if (gameState == GameState.Playing)
        {
            isGameStarted = true;
        }
    }

    private void Awake()
    {
        // Every ICharacterCaptorEvents component on this GameObject is collected once, and these
        // listeners receive every hover, capture and release callback.
        captureCharacterEvents = GetComponents<ICharacterCaptorEvents>();
        characterCaptorTouchDetector = GetComponentInChildren<CharacterCaptorTouchDetector>();
    }

    void OnEnable()
    {
        // Reads the current game state on enable, since the subscription made in Start only
        // catches later changes.
        OnGameStateChanged();
    }

    void Start()
    {
        // Skipped if a capture already happened before Start, which would otherwise switch off the
        // collider that CaptureCharacter enabled.
        if (characterCaptured == null)
        {
            // NEED THAT WHEN THE CAPTOR IS CREATED WITHOUNT HAVING A CHARACTER IN IT
            characterCaptorTouchDetector.touchCollider.enabled = false;
        }

        GameManager.instance.gameStateChanged += OnGameStateChanged;
    }
}
